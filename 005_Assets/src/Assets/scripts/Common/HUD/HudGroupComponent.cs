/*
 * Turns a HUD group on or off. SetEnabledStatus stores the flag and then calls a virtual hook,
 * which by default activates or deactivates the game object.
 */
using UnityEngine;

namespace Assets.scripts.Common.HUD
{
    public class HudGroupComponent : MonoBehaviour
    {
        protected bool IsEnabled;

        public void SetEnabledStatus(bool isEnabled)
        {
            IsEnabled = isEnabled;
            DoOnSetEnabledStatus();
        }

        /// <summary>
        /// An override should call the base so that the object's active state keeps following
        /// IsEnabled.
        /// </summary>
        public virtual void DoOnSetEnabledStatus()
        {
            gameObject.SetActive(IsEnabled);
        }
    }
}
