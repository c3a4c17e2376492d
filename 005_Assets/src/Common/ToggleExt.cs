using UnityEngine.UI;

namespace Common
{
    /// <summary>
    /// The game's toggle, as its tab data and event source use it.
    /// </summary>
    public class ToggleExt : Toggle
    {
    }
}
