namespace Match3
{
    /// <summary>
    /// An item as the objectives count it: its main type and the type it stands for.
    /// </summary>
    public struct ItemDescription
    {
        public ItemDescription(ItemType mainType, ItemType additionalType)
        {
            MainType = mainType;
            AdditionalType = additionalType;
        }

        public ItemType MainType { get; }

        public ItemType AdditionalType { get; }
    }
}
