/*
 * UI layers a locker can block: escape button or HUD; Unknown is zero.
 */
namespace Common
{
    public enum UILockerLayer
    {
        Unknown,
        EscapeButton,
        Hud
    }
}
