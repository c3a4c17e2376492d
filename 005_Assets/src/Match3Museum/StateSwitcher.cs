/*
 * Switches which named visual state is shown by turning GameObjects on or off.
 */
namespace Match3Museum
{
    #region Using Directives

    using System.Collections.Generic;
    using UnityEngine;

    #endregion

    public class StateSwitcher : MonoBehaviour
    {
        [SerializeField] private List<VisualState> _visualStates;

        public void SetVisualState(string id)
        {
            foreach (var visualState in _visualStates)
            {
                if (visualState.GameObject != null)
                {
                    // Entries with a null GameObject are skipped. An id that matches no entry
                    // hides them all, and every entry whose name matches is shown.
                    visualState.GameObject.SetActive(visualState.Name == id);
                }
            }
        }
    }
}
