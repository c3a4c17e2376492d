/*
 * Records whether one named floor interactive is active, saving the name as "name" and the state
 * under "isActive" as 1 or 0.
 */
using System;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Flow
{
    [Serializable]
    public class FloorInteractiveState : ISerializableToRepository
    {
        private bool _isActive;
        private string _name = string.Empty;
        public string Name { get { return _name; } set { _name = value; } }
        public bool IsActive { get { return _isActive; } set { _isActive = value; } }

        public bool DeSerialize(IDataRepository dic)
        {
            Name = dic.Get("name", string.Empty);
            // Only a stored 1 reads as active; a missing key or any other number gives false.
            IsActive = dic.Get("isActive", 0) == 1;
            return true;
        }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("name", Name);
            dic.Put("isActive", IsActive ? 1 : 0);
        }
    }
}
