namespace Assets.scripts.Common.Gallery.M3
{
    public enum GalleryScoreTypes
    {
        Unknown,

        // Заработаное на текущем графе
        Floor,

        // Заработанное на текущем графе на дополнительные попытки
        Extra,

        // Все сразу без учёта графа
        Common
    }

    /// <summary>
    /// Works out gallery prizes. CurrentPrize and NextPrize hold the values from the last
    /// CalculatePrize call.
    /// </summary>
    public interface IGalleryScoreMechanicsHelper
    {
        void Enable();

        void Disable();

        int CurrentPrize { get; }

        int NextPrize { get; }

        GalleryScoreTypes ScoreType { get; }

        void CalculatePrize();
    }
}
