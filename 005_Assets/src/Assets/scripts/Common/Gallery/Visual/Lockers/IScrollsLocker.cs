using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery.Visual.Lockers
{
    /// <summary>
    /// The lock reasons are kept apart so each one can be added and removed independently.
    /// </summary>
    public enum ScrollLockerTypes
    {
        // Если в данный момент выполняется сценарий
        Scenario,
        // Пользователь не имеет доступ к данному этажу - лочим скролл этажей
        LockedFloor,
        // Уже скроллим вправо влево (там, снизу крутится лоадер) - лочим все обратно
        HorizontalScrollInProgress,
        // Уже скроллим вверх вниз (там, снизу крутится лоадер) - лочим все обратно
        VerticalScrollInProgress,
        // Подгружается уровень - лочим все обратно
        M3Loading,
        // TOP окно открыто
        TopWindow
    }

    /// <summary>
    /// Locks registered scrolls by reason. Each scroll lists the locker types that affect it.
    /// </summary>
    public interface IScrollsLocker
    {
        void RegisterScroll(IBlockedScroll scroll, List<ScrollLockerTypes> lockers);
        /// <summary>
        /// Drops all registered scrolls, for example when the visual is rebuilt.
        /// </summary>
        void ClearScrolls();
        void AddLocker(ScrollLockerTypes type);
        void RemoveLocker(ScrollLockerTypes type);
    }
}
