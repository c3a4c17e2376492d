using System.Collections.Generic;

namespace Match3Museum
{
    public interface IInteractivesConfig
    {
        /// <summary>
        /// Null when the config has no data for the name.
        /// </summary>
        InteractiveData GetDataByName(InteractiveObjectsNames name);

        List<InteractiveData> AllData { get; }
    }
}
