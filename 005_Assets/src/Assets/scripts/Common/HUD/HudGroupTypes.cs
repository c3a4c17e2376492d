/*
 * Names the HUD groups that IHudModel.SetVisible takes, with Unknown as the zero default.
 */
namespace Assets.scripts.Common.HUD
{
    public enum HudGroupTypes
    {
        Unknown,
        MetaGame,
        Facebook,
        Celebrations,
        Currencies,
        SpecialOffers,
        Objectives,
        Settings,
        Mail,
        Story,
        Gallery,
        Doublons,
        Leaderboards,
        WheelOfFortune,
        Notification
    }
}
