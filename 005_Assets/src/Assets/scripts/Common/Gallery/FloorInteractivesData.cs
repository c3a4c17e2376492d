/*
 * Holds the saved on/off state of one floor's named interactive objects and moves it to and from a
 * repository under the keys "floor" and "interactiveStates".
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Flow;
using Match3Museum;
using UnityEngine.Serialization;

namespace Assets.scripts.Common.Gallery
{
    [Serializable]
    public class FloorInteractivesData : ISerializableToRepository
    {
        private int _floor;
        private List<FloorInteractiveState> _interactiveStates = new List<FloorInteractiveState>();

        public FloorInteractivesData()
        {
        }

        public FloorInteractivesData(int floor, List<FloorInteractiveState> interactiveStates)
        {
            _floor = floor;
            // Keeps the caller's list instance, so later changes made to it by either side are
            // shared.
            _interactiveStates = interactiveStates;
        }

        public int Floor { get { return _floor; } }

        public List<FloorInteractiveState> InteractiveStates { get { return _interactiveStates; } }

        public bool DeSerialize(IDataRepository dic)
        {
            _floor = dic.Get("floor", 0);
            // Replaces the list with the stored array; a missing floor key reads as 0.
            _interactiveStates = dic.GetArray<FloorInteractiveState>("interactiveStates");

            return true;
        }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("floor", _floor);
            dic.Put("interactiveStates", _interactiveStates);
        }
    }
}
