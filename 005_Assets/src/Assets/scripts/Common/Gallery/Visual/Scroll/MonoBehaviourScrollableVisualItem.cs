/*
 * Base for scroll items that live on GameObjects. Subclasses supply SetViewModel. Position maps
 * straight to the world transform position. SetDependencies stores only the coroutine service and
 * ignores the camera argument. Dispose destroys the whole GameObject.
 */
#region using directives

using Common;
using UnityEngine;

#endregion

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public abstract class MonoBehaviourScrollableVisualItem : MonoBehaviour, IScrollableVisualItem, System.IDisposable
    {
        #region Fields

        protected ICoroutine _coroutine;

        #endregion

        #region IScrollableVisualItem

        public abstract void SetViewModel(IScrollItemViewModel viewModel);

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public virtual void SetDependencies(ICoroutine coroutine, UnityEngine.Camera worldCamera)
        {
            _coroutine = coroutine;
        }

        public virtual void Dispose()
        {
            Destroy(gameObject);
        }

        #endregion
    }
}
