/*
 * Utility helpers for the analytics layer: SHA-1 and multiply-xor checksums over strings or bytes,
 * hex formatting, Unix-epoch offsets and random or semi-unique identifier strings. The static
 * constructor runs on first use of any member and fills the platform tag, the epoch constant and
 * the device id. It reads the Android id through Unity's Java bridge, then hashes it. The hash
 * step reads DeviceIdString, so the two assignments must stay in that order.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Random = UnityEngine.Random;

namespace Assets.SyleLin.Tools
{
	public static class UMDTools
	{
		#region Fields
		public static readonly string PlatformId;
		private static readonly DateTime UnixEraStartTime;
		public static readonly string DeviceIdString;
		public static readonly byte[] DeviceIdHash;
		#endregion

		#region C-tor

		static UMDTools()
		{
			PlatformId = "googleplay";

			UnixEraStartTime = new DateTime(1970, 1, 1);

			DeviceIdString = GetDeviceIdString();
			DeviceIdHash = GetDeviceIdHash();
		}
		#endregion

		#region API

		/// <summary>
		/// Returns the 20-byte SHA-1 digest of the raw bytes, with a new provider on each call.
		/// </summary>
		public static byte[] CalcHash(byte[] data)
		{
			var sha = new SHA1CryptoServiceProvider();
			var result = sha.ComputeHash(data);
			return result;

		}

		public static string CalcHashStr(byte[] data)
		{
		    var hash = CalcHash(data);
		    // BitConverter gives "0A-1B-..."; dropping the hyphens leaves 40 uppercase hex digits
		    // for a SHA-1 digest.
		    var result = BitConverter.ToString(hash).Replace("-", string.Empty);
		    return result;
		}

	    /// <summary>
	    /// Encodes the text as UTF-8 before hashing, so equal strings always give equal digests.
	    /// </summary>
	    public static byte[] CalcHash(string data)
		{
			var sha = new SHA1CryptoServiceProvider();
			var result = sha.ComputeHash(Encoding.UTF8.GetBytes(data));
			return result;

		}

	    public static string CalcHashStr(string data)
	    {
	        var hash = CalcHash(data);
	        var result = BitConverter.ToString(hash).Replace("-", string.Empty);
	        return result;
	    }

		/// <summary>
		/// Folds each UTF-16 char in as crc = crc*31 XOR char, wrapping in uint; "ab" gives 97,
		/// then 97*31=3007 XOR 98 = 3037. Empty input returns 0.
		/// </summary>
		public static uint CalcCRC(string data)
		{
			uint crc = 0;
			for (int i = 0; i < data.Length; i++)
			{
				crc = ((crc * 31) ^ data[i]);
			}

			return crc;
		}

		/// <summary>
		/// Same fold as the string overload, applied to byte values 0–255.
		/// </summary>
		public static uint CalcCRC(byte[] data)
		{
			uint crc = 0;
			for (int i = 0; i < data.Length; i++)
			{
				crc = ((crc * 31) ^ data[i]);
			}

			return crc;
		}

		/// <summary>
		/// Result is the span since 1970-01-01; callers take TotalSeconds or TotalMilliseconds from
		/// it.
		/// </summary>
		public static TimeSpan FromUnixEra(this DateTime dt)
		{
			return dt.Subtract(UnixEraStartTime);
		}

		public static string HashToString(this byte[] hash)
		{
			return BitConverter.ToString(hash).Replace("-", string.Empty);
		}

		#endregion

		private static string GetDeviceIdString()
		{
			var unityPlayer= new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var unityActivity = unityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
			var contentResolver = unityActivity.Call<UnityEngine.AndroidJavaObject>("getContentResolver");
			var secureClass = new UnityEngine.AndroidJavaClass("android.provider.Settings$Secure");
			var androidId = secureClass.CallStatic<string>("getString", contentResolver, "android_id");
			return androidId;
		}

		private static byte[] GetDeviceIdHash()
		{
			return CalcHash(DeviceIdString);
		}

		/// <summary>
		/// Builds "language-googleplay-secondsHex-msHex-randomHex". It joins seconds since the
		/// start time below, milliseconds since game start from Time.time, and a random
		/// non-negative int. Convert.ToUInt64 rounds the doubles to the nearest integer.
		/// </summary>
		public static string GetUniqueID()
		{
			var lRandom = new System.Random();
            var startTime = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
            var timeString = (DateTime.UtcNow - startTime).TotalSeconds;
            return string.Format("{0}-{1}-{2}-{3}-{4}",
            UnityEngine.Application.systemLanguage,	
            PlatformId,
            string.Format("{0:X}", Convert.ToUInt64(timeString)),
			string.Format("{0:X}", Convert.ToUInt64(UnityEngine.Time.time * 1000)),
			string.Format("{0:X}", lRandom.Next(Int32.MaxValue)));
		}

		/// <summary>
		/// Each of the length characters is drawn uniformly from the 36 letters and digits; length
		/// 0 yields an empty string.
		/// </summary>
		public static string GetRandomString(int length)
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			var random = new System.Random();
			return new string(Enumerable.Repeat(chars, length).Select(s => s[random.Next(s.Length)]).ToArray());
		}

	}
}
