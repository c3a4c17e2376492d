/*
 * Always offers a single fixed lobby background, reporting it as added on Init and removing the
 * same entry on Dispose.
 */
namespace Common.M3Backgrounds
{
    public class DefaultM3BackgroundImpactUnit : BaseM3BackgroundImpactUnit
    {
        private const string DefaultM3BackgroundName = "m3_background_Lobby";

        public override void Init()
        {
            base.Init();
            OnBackgroundAdded(new EventArgsGeneric<M3Background>(new M3Background(DefaultM3BackgroundName, (int)M3BackgroundImpactUnitType.Default)));
        }

        public override void Dispose()
        {
            base.Dispose();
            OnBackgroundRemoved(new EventArgsGeneric<M3Background>(new M3Background(DefaultM3BackgroundName, (int)M3BackgroundImpactUnitType.Default)));
        }
    }
}
