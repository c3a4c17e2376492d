/*
 * Holds the from and to strings of a character customization change with its data array, all set
 * only in the constructor.
 */
namespace Common
{
	public class CharacterCustomizationChangedInfo
	{
		public CharacterCustomizationChangedInfo(string from, string to, CharacterCustomizationData[] data)
		{
			From = from;
			To = to;
			Data = data;
		}

		public string From { get; private set; }
		public string To { get; private set; }
		public CharacterCustomizationData[] Data { get; private set; }
	}
}
