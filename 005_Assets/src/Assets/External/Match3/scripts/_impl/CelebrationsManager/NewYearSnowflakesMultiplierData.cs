/*
 * Holds the snowflake multiplier settings read from a repository: an enabled flag, the multiplier,
 * and the two thresholds used in eligibility checks. Serialize writes nothing, so these values
 * only flow in.
 */
using Match3Museum;
using Assets.scripts.Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class NewYearSnowflakesMultiplierData : ISerializableToRepository
    {
        private bool _enabled;
        private int _multiplier;
        private int _hoursBeforeFinish;
        private int _maxFinishedTasksAmount;

        public bool Enabled => _enabled;

        public int Multiplier => _multiplier;

        public int HoursBeforeFinish => _hoursBeforeFinish;

        public int MaxFinishedTasksAmount => _maxFinishedTasksAmount;

        public void Serialize(IDataRepository dic)
        {}

        public bool DeSerialize(IDataRepository dic)
        {
            // Missing keys fall back to false or 0, which leaves the feature disabled.
            _enabled = dic.Get("snowflakes_multiplier_enabled", false);
            _multiplier = dic.Get("snowflakes_multiplier", 0);
            _hoursBeforeFinish = dic.Get("snowflakes_multiplier_hours_before_finish", 0);
            _maxFinishedTasksAmount = dic.Get("snowflakes_multiplier_max_finished_tasks_amount", 0);
            return true;
        }
    }
}
