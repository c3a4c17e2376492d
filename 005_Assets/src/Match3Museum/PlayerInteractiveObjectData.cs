using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// A player's interactive object in the compact save form: "n" its name, "c" its level, "s" the
    /// level saved while it is hidden, "v" 1 when visible, "o" each option's OptionState flags.
    /// </summary>
    public class PlayerInteractiveObjectData : ISerializableToRepository
    {
        public InteractiveObjectsNames name;
        public int currentLevel;
        public bool isVisible;
        public List<InteractiveObjectOptionInfo> options = new List<InteractiveObjectOptionInfo>();

        public int SavedLevel { get; private set; }

        /// <summary>
        /// Options the save does not hold yet are taken from the defaults.
        /// </summary>
        public void InitDefaults(List<InteractiveObjectOptionInfo> defaults)
        {
            options.AddRange(defaults.Skip(options.Count));
        }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("n", (int)name);
            dic.Put("c", currentLevel);
            dic.Put("s", SavedLevel);
            dic.Put("v", isVisible ? 1 : 0);
            dic.Put("o", options.Select(o => (o.IsAvailable ? (int)OptionState.IsAvailable : 0) + (o.IsBought ? (int)OptionState.IsBought : 0)).ToList());
        }

        public bool DeSerialize(IDataRepository dic)
        {
            name = (InteractiveObjectsNames)dic.Get("n", (int)InteractiveObjectsNames.none);
            currentLevel = dic.Get("c", 0);
            SavedLevel = dic.Get("s", 0);
            isVisible = dic.Get("v", 0) == 1;
            options = dic.Get("o", new List<int>()).Select(o => new InteractiveObjectOptionInfo(((OptionState)o & OptionState.IsBought) != 0, ((OptionState)o & OptionState.IsAvailable) != 0)).ToList();
            return true;
        }
    }
}
