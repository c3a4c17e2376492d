namespace Match3Museum
{
    /// <summary>
    /// Receipts are not sent anywhere for validation, so it is never busy.
    /// </summary>
    public class ShopValidator : IShopValidator
    {
        public bool IsBusy
        {
            get { return false; }
        }
    }
}
