/*
 * Reversible byte masking of strings, with two forms: raw byte arrays and Base64 text. Each UTF-8
 * byte is XORed with a key byte chosen by position, and the key repeats cyclically. Because XOR
 * undoes itself, each decode method reverses its matching encode method.
 */
using System;
using System.Text;

namespace CSA
{
    public static class Encoder
    {
        private static string _p1;
        private static string _p2;
        private static string _p3;
        private static string _p4;
        private static byte[] _pword;

        static Encoder()
        {
            _p1 = "i";
            _p2 = "like";
            _p3 = "star";
            _p4 = "crusade";

            // The key bytes are the UTF-8 form of the pieces joined in this order. Changing any
            // piece or the order makes previously encoded data undecodable.
            _pword = Encoding.UTF8.GetBytes(_p3 + _p2 + _p1 + _p2 + _p3);
        }

        static private byte SaltForIndex(int index)
        {
            // The key repeats: byte i uses key byte i modulo the key length.
            return _pword[index % _pword.Length];
        }

        public static byte[] EncodeStringToByteArray(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            var outBytes = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                outBytes[i] = (byte)(bytes[i] ^ SaltForIndex(i));
            }
            return outBytes;
        }

        /// <summary>
        /// XORs the passed array in place, so after this call the caller's array holds the plain
        /// UTF-8 bytes rather than the encoded ones.
        /// </summary>
        public static string DecodeStringFromByteArray(byte[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = (byte)(arr[i] ^ SaltForIndex(i));
            }
            return Encoding.UTF8.GetString(arr);
        }

        public static string EncodeString(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            var outBytes = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                outBytes[i] = (byte)(bytes[i] ^ SaltForIndex(i));
            }
            // Base64 makes the masked bytes storable as text. DecodeString expects this form.
            return Convert.ToBase64String(outBytes);
        }

        public static string DecodeString(string str)
        {
            var outBytes = System.Convert.FromBase64String(str);
            for (int i = 0; i < outBytes.Length; i++)
            {
                outBytes[i] = (byte)(outBytes[i] ^ SaltForIndex(i));
            }
            return Encoding.UTF8.GetString(outBytes);
        }
    }
}
