namespace Common
{
	/// <summary>
	/// Names the reward handler that takes a currency. Values start at 1, so an unset description
	/// (0) is claimed by no handler and stays in the wallet.
	/// </summary>
	public enum CurrencyCheckType
	{
		EnergiesManager = 1,
		InteractiveRewardHandler = 2,
		GalleryPicture = 3,
		GalleryChest = 4,
		Spins = 5
	}
}
