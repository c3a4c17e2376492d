using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// What finishing one stage of a gallery task does: the floor to switch to, the objects to
    /// turn on and off and the story block to run.
    /// </summary>
    [Serializable]
    public class TaskData
    {
        public string ID;
        public int Stage;
        public int SwitchToFloor;
        public List<FloorInteractiveData> EnableObjects = new List<FloorInteractiveData>();
        public List<FloorInteractiveData> DisableObjects = new List<FloorInteractiveData>();
        public string ExecuteBlockName;
    }
}
