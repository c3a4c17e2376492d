/*
 * HUD group whose layout element is left out of layout whenever a given child is inactive. The
 * check runs on each enable-status change and, while enabled, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Common.HUD
{
    public class HudGroupWithLayoutComponent : HudGroupComponent
    {
        [SerializeField] private LayoutElement _layout;
        [SerializeField] private GameObject _child;

        public override void DoOnSetEnabledStatus()
        {
            base.DoOnSetEnabledStatus();
            _layout.ignoreLayout = !_child.activeSelf;
        }

        private void Update()
        {
            if (IsEnabled)
            {
                // The flag is assigned only when it no longer matches the child's active state.
                if (_layout.ignoreLayout != !_child.activeSelf)
                    _layout.ignoreLayout = !_child.activeSelf;

            }
        }
    }
}
