/*
 * Wraps an on-demand object with inspector-set celebration and HUD component types: Init stores
 * the object from GetObject, and UnloadResource destroys it and clears the reference.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using UnityEngine;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager {
    public class CelebrationProxyHUDComponent : GameObjectOnDemand {
        [SerializeField] private CelebrationType _celebrationType;
        [SerializeField] private CelebrationProxyHUDComponentType _celebrationProxyHUDComponentType;

        public GameObject CreatedObject { get; private set; }

        public CelebrationType Type {
            get { return _celebrationType; }
        }

        public CelebrationProxyHUDComponentType CelebrationProxyHudComponentType {
            get { return _celebrationProxyHUDComponentType; }
        }

        public void Init() {
            // Calling Init again overwrites the reference without destroying the earlier object.
            CreatedObject = GetObject();
        }

        public void UnloadResource() {
            if (CreatedObject != null) {
                UnityEngine.Object.Destroy(CreatedObject);
                // Clearing the reference turns a repeated UnloadResource call into a no-op.
                CreatedObject = null;
            }
        }
    }
}
