using System.Collections.Generic;

namespace Match3Museum
{
    public class HUDVisualMoneyValueHolder : IHUDVisualMoneyValueHolder
    {
        private readonly HashSet<object> _lockers = new HashSet<object>();

        /// <summary>
        /// True while the set holds any locker; a locker added twice still counts once.
        /// </summary>
        public bool AnyLockers => _lockers.Count > 0;
    }
}
