/// <summary>
/// Supplies the four ad unit names as read-only static properties, each getter returning a fixed
/// lowercase string literal.
/// </summary>
public static class IronSourceAdUnits
{
	public static string REWARDED_VIDEO
	{
		get
		{
			return "rewardedvideo";
		}
	}

	public static string INTERSTITIAL
	{
		get
		{
			return "interstitial";
		}
	}

	public static string OFFERWALL
	{
		get
		{
			return "offerwall";
		}
	}

	public static string BANNER
	{
		get
		{
			return "banner";
		}
	}
}
