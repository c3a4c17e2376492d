/*
 * Adds a chest UI from Resources to the Windows GUI layer and plays its activation for a given
 * chest type. CreateChest must run before ActivateChest, which otherwise does nothing. Closing the
 * window destroys the chest.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The match-3 level's window: it puts the gallery chest on the board and plays its activation.
    /// </summary>
    public class Match3WindowController : Window, IMatch3Controller
    {
        private readonly IGUILayerHolder _layerHolder;
        private Match3ChestUi _chest;

        public Match3WindowController(LogicAtomWindow windowType, IGUILayerHolder layerHolder) : base(windowType)
        {
            _layerHolder = layerHolder;
        }

        public void CreateChest()
        {
            // Parented with worldPositionStays false, so the prefab keeps its local layout under
            // the layer.
            _chest = Object.Instantiate(Resources.Load<GameObject>("Match3ChestUi"), _layerHolder.GetLayer(GUILayer.Windows), false).GetComponent<Match3ChestUi>();
        }

        public void ActivateChest(GalleryM3ChestTypes m3ChestType)
        {
            if (_chest != null)
            {
                _chest.SetChestType(m3ChestType);
                _chest.ActivateAnimation();
            }
        }

        public bool IsChestActivationInProgress()
        {
            // False when no chest was created.
            return _chest != null && _chest.IsAnimationActive();
        }

        protected override void OnClose()
        {
            if (_chest != null)
            {
                Object.Destroy(_chest.gameObject);
            }
        }
    }
}
