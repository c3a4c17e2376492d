/*
 * Passes when the server's current day of week is one of the days enabled in an integer bitmask
 * from the check data, and reports a change whenever the server time loader signals a new day.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common;

namespace Match3Museum
{
    public class DayOfWeekBitmaskCheck : CheckBase
    {
        private readonly IServerTimeLoader _timeLoader;
        private List<DayOfWeek> _acceptableDays = new List<DayOfWeek>();

        public DayOfWeekBitmaskCheck(IServerTimeLoader timeLoader, CheckData checkData) : base(checkData)
        {
            _timeLoader = timeLoader;
            // Bit i stands for the DayOfWeek with value i, Sunday being bit 0: for example 65 sets
            // bits 0 and 6, enabling Sunday and Saturday. A non-integer value leaves the list
            // empty, so Passed is then always false.
            if (checkData.value is int)
            {
                int currentValue = 1;
                int value = (int) checkData.value;
                for (int i = 0; i < (int)DayOfWeek.Saturday + 1; i++)
                {
                    if ((currentValue & value) != 0)
                    {
                        _acceptableDays.Add((DayOfWeek) i);
                    }

                    currentValue *= 2;
                }
            }
        }

        public override bool Passed()
        {
            return _acceptableDays.Contains(_timeLoader.DayOfWeek);
        }

        public override void Subscribe()
        {
            _timeLoader.DayOfWeekChanged += HandleChanged;
        }

        public override void Unsubscribe()
        {
            _timeLoader.DayOfWeekChanged -= HandleChanged;
        }

        private void HandleChanged(object sender, EventArgs e)
        {
            OnChanged();
        }
    }
}
