/*
 * Tracks a timed unlimited-energy period. The start time plus the total duration give an end time,
 * and the time left is measured against the current UTC seconds from
 * Facebook.Unity.Utilities.TotalSeconds. CompensateTime records when a pause began. The next Tick
 * or DeSerialize moves the start forward by the seconds elapsed since then, so paused time is not
 * counted. Tick then raises Finished with the Key.
 */
using System;
using Assets.scripts.Common;
using Common;

namespace Match3Museum
{
    public class UnlimitedEnergyData : ISerializableToRepository
    {
        private long _startTime;
        private long _compensateStartTime;

        public UnlimitedEnergyData(bool status, string key, long startTime, long totalTime)
        {
            // A no-op handler lets Finished be invoked without a null check.
            Finished = (sender, args) => { };
            Status = status;
            Key = key;
            _startTime = startTime;
            TotalTime = totalTime;
        }

        public UnlimitedEnergyData(bool status, string key, long totalTime)
        {
            Finished = (sender, args) => { };
            Status = status;
            Key = key;
            TotalTime = totalTime;
        }

        public UnlimitedEnergyData()
        {
            Finished = (sender, args) => { };
        }

        public bool Status { get; private set;}
        public string Key { get; private set;}

        public long TotalTime { get; private set;}

        public long StartTime
        {
            get { return _startTime; }
        }

        public bool HasTimer
        {
            get { return TotalTime > 0; }
        }

        public bool IsInProcess
        {
            // A start time of zero means the timer has not started, so the time left is the full
            // TotalTime.
            get { return StartTime > 0; }
        }

        public long EndTime
        {
            get { return StartTime + TotalTime; }
        }

        public long AmoutOfTimeToFinish
        {
            get { return IsInProcess ? EndTime - Facebook.Unity.Utilities.TotalSeconds(DateTime.UtcNow) : TotalTime; }
        }

        public bool IsFinished
        {
            get
            {
                // For example, start 1000, total 60 and now 1061 give -1, which counts as
                // finished. A zero TotalTime that has not started also counts as finished.
                return (AmoutOfTimeToFinish < 0) || (TotalTime == 0 && AmoutOfTimeToFinish == 0);
            }
        }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("status", Status);
            rep.Put("key", Key);
            rep.Put("startTime", StartTime);
            rep.Put("totalTime", TotalTime);
            rep.Put("compensateStartTime", _compensateStartTime);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            Status = dic.Get("status", Status);
            Key = dic.Get("key", Key);
            _startTime = dic.Get("startTime", (long)0);
            TotalTime = dic.Get("totalTime", (long)0);
            _compensateStartTime = dic.Get("compensateStartTime", (long)0);

            // Pending compensation is applied on load, so it also covers the time between the
            // saved compensation start and now.
            AddCompensatedTime();

            return true;
        }

        public void StartTimer(long time)
        {
            _startTime = time;
        }

        public void AddTime(long time)
        {
            TotalTime += time;
        }

        public event EventHandler<EventArgsGeneric<string>> Finished;

        public void Tick()
        {
            AddCompensatedTime();

            if (IsFinished)
            {
                // This is raised on every Tick for as long as IsFinished holds, not just once.
                Finished(this, new EventArgsGeneric<string>(Key));
            }
        }

        private void AddCompensatedTime()
        {
            if (_compensateStartTime != 0)
            {
                // With compensation start 5000 and now 5030, the start moves 30 seconds later,
                // pushing EndTime back by 30.
                var compensateTime = Facebook.Unity.Utilities.TotalSeconds(DateTime.UtcNow) - _compensateStartTime;
                _startTime += compensateTime;
                _compensateStartTime = 0;
            }
        }

        public void CompensateTime(long startTime)
        {
            // Only the first call counts until the compensation is applied, and later calls are
            // ignored.
            if (_compensateStartTime == 0)
            {
                _compensateStartTime = startTime;
            }
        }
    }
}
