/*
 * Latches a flag the first time the max-level restriction signals that the maximum level was
 * reached, and stays passed for the rest of the object's life. The flag is set only by the event,
 * so reaching the level before Subscribe is called is not seen.
 */
using System;
using Common;

namespace Match3Museum
{
    public class MaxLevelReachedCheck : CheckBase
    {
        private readonly IMaxLevelUIRestriction _maxLevelUiRestriction;
        private bool _passed;

        public MaxLevelReachedCheck(IMaxLevelUIRestriction maxLevelUiRestriction, CheckData checkData) : base(checkData)
        {
            _maxLevelUiRestriction = maxLevelUiRestriction;
        }

        private void MaxLevelUiRestrictionOnMaxLevelReached(object sender, EventArgs eventArgs)
        {
            _passed = true;
            OnChanged();
        }

        public override bool Passed()
        {
            return _passed;
        }

        public override void Subscribe()
        {
            _maxLevelUiRestriction.MaxLevelReached += MaxLevelUiRestrictionOnMaxLevelReached;
        }

        public override void Unsubscribe()
        {
            _maxLevelUiRestriction.MaxLevelReached -= MaxLevelUiRestrictionOnMaxLevelReached;
        }
    }
}
