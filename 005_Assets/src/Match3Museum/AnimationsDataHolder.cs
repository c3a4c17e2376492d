/*
 * Returns animation clip lengths by config ID, loading the clip named by the matching config entry
 * on first request and caching its length for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class AnimationsDataHolder : IAnimationsDataHolder
    {
        private readonly IAnimationsConfig _animationsConfig;
        private readonly IResourcesManager _resourcesManager;

        private readonly Dictionary<string, float> _animationsLength = new Dictionary<string, float>();

        public AnimationsDataHolder(IAnimationsConfig animationsConfig, IResourcesManager resourcesManager)
        {
            _animationsConfig = animationsConfig;
            _resourcesManager = resourcesManager;
        }

        public float GetAnimationDuration(string id)
        {
            // IDs without a config entry are never cached, so each request for them rescans the
            // config and returns 0.
            if (!_animationsLength.ContainsKey(id))
            {
                var animations = _animationsConfig.GetAllAnimations();
                var animation = animations.FirstOrDefault(t => t.ID == id);
                if (animation != null)
                {
                    var animationClip = _resourcesManager.LoadResource<AnimationClip>(animation.Animation);
                    // A clip that fails to load is cached as 0, so later requests for it skip the
                    // load.
                    _animationsLength[animation.ID] = animationClip == null ? 0f : animationClip.length;
                }
            }

            if (_animationsLength.ContainsKey(id))
            {
                return _animationsLength[id];
            }
            
            return 0f;
        }
    }
}
