/*
 * Forwards backgrounds from the celebration holder as match-3 background events. Each name that
 * arrives as a string is wrapped with the Celebrations type value, so listeners can tell which
 * source it came from.
 */
namespace Common.M3Backgrounds
{
    public class CelebrationsМ3BackgroundImpactUnit : BaseM3BackgroundImpactUnit
    {
        private readonly ICelebrationBackgroundsHolder _celebrationBackgroundsHolder;

        public CelebrationsМ3BackgroundImpactUnit(
            ICelebrationBackgroundsHolder celebrationBackgroundsHolder)
        {
            _celebrationBackgroundsHolder = celebrationBackgroundsHolder;
        }

        /// <summary>
        /// Each call adds another pair of handlers, so every Init needs a matching Dispose to avoid
        /// duplicate events.
        /// </summary>
        public override void Init()
        {
            base.Init();

            _celebrationBackgroundsHolder.BackgroundAdded += HandleCelebrationBackgroundAdded;
            _celebrationBackgroundsHolder.BackgroundRemoved += HandleCelebrationBackgroundRemoved;
        }

        /// <summary>
        /// Removes the same handlers Init added; once this runs, holder changes are no longer
        /// forwarded.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            
            _celebrationBackgroundsHolder.BackgroundAdded -= HandleCelebrationBackgroundAdded;
            _celebrationBackgroundsHolder.BackgroundRemoved -= HandleCelebrationBackgroundRemoved;
        }

        private void HandleCelebrationBackgroundAdded(object sender, EventArgsGeneric<string> e)
        {
            OnBackgroundAdded(new EventArgsGeneric<M3Background>(new M3Background(e.SomeObject, (int)M3BackgroundImpactUnitType.Celebrations)));
        }

        private void HandleCelebrationBackgroundRemoved(object sender, EventArgsGeneric<string> e)
        {
            OnBackgroundRemoved(new EventArgsGeneric<M3Background>(new M3Background(e.SomeObject, (int)M3BackgroundImpactUnitType.Celebrations)));
        }
    }
}
