using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// A gallery popup shown from the start button: the window to open, whether the gallery can go
    /// on, and the floor and room it is about. Equal popups are shown once.
    /// </summary>
    public class GalleryFinishedPopupData : ISerializableToRepository, System.IEquatable<GalleryFinishedPopupData>
    {
        /// <summary>
        /// Not readonly because DeSerialize writes them; changing an instance held in a hash set
        /// would make it unfindable.
        /// </summary>
        private bool _canContinue;
        private LogicAtomWindow _atom;
        private int _currentFloor;
        private int _floor;
        private int _room;

        /// <summary>
        /// Empty instance for DeSerialize to fill.
        /// </summary>
        public GalleryFinishedPopupData()
        {
        }

        public GalleryFinishedPopupData(bool canContinue, LogicAtomWindow atom, int currentFloor, int floor, int room)
        {
            _canContinue = canContinue;
            _atom = atom;
            _currentFloor = currentFloor;
            _floor = floor;
            _room = room;
        }

        public bool CanContinue => _canContinue;

        public LogicAtomWindow Atom => _atom;

        public int CurrentFloor => _currentFloor;

        public int Floor => _floor;

        public int Room => _room;

        public bool Equals(GalleryFinishedPopupData other)
        {
            // All five fields take part, so popups differing only in CurrentFloor count as
            // different and are each shown.
            return other != null && _canContinue == other._canContinue && _atom == other._atom && _currentFloor == other._currentFloor &&
                   _floor == other._floor && _room == other._room;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GalleryFinishedPopupData);
        }

        public override int GetHashCode()
        {
            // Multiplication may overflow; unchecked makes it wrap instead of throw. The same
            // fields as Equals keep equal popups hashing alike.
            unchecked
            {
                var hashCode = _canContinue.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)_atom;
                hashCode = (hashCode * 397) ^ _currentFloor;
                hashCode = (hashCode * 397) ^ _floor;
                hashCode = (hashCode * 397) ^ _room;
                return hashCode;
            }
        }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("canContinue", _canContinue);
            // The window is saved as its number, so renumbering the enum changes what old saves
            // load as.
            dic.PutEnumAsInt("atom", _atom);
            dic.Put("currentFloor", _currentFloor);
            dic.Put("floor", _floor);
            dic.Put("room", _room);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Missing keys load as false, None and 0.
            _canContinue = dic.Get("canContinue", false);
            _atom = dic.GetEnum("atom", LogicAtomWindow.None);
            _currentFloor = dic.Get("currentFloor", 0);
            _floor = dic.Get("floor", 0);
            _room = dic.Get("room", 0);
            return true;
        }
    }
}
