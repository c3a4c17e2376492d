/*
 * Pairs an id string with a DateTime and moves both through an IDataRepository under the keys
 * "fbId" and "time", with the time stored as a short date string.
 */
using System;
using Assets.scripts.Common;

namespace Match3Museum
{
    public class BegTime:ISerializableToRepository
    {
        public string fbId;
        public DateTime time;

        public BegTime() {  }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("fbId", fbId);
            rep.Put("time", time.ToShortDateString());
        }

        public bool DeSerialize(IDataRepository dic)
        {
            fbId = dic.Get("fbId", string.Empty);
            // If the stored text will not parse as a date, time falls back to DateTime.MinValue,
            // and the method still returns true.
            if (!DateTime.TryParse(dic.Get("time", "0"), out time))
                time = DateTime.MinValue;

            return true;
        }
    }
}
