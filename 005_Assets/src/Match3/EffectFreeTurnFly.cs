/*
 * Flies a pooled effect from the point held in Offset to the slot's on-screen position, then keeps
 * it visible for the rest of its duration before returning it to the pool. The constructor stores
 * injected services, and the UI root supplies the game and UI cameras used to map the slot across
 * cameras.
 */
using System.Collections;
using DragonU3DSDK;
using UnityEngine;

namespace Match3
{
    public class EffectFreeTurnFly : M3Effect
    {
        private readonly ISlotsManager _slotsManager;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IUIRoot _uiRoot;

        public EffectFreeTurnFly(ISlotsManager slotsManager, IMatch3LevelManager levelManager, IUIRoot uiRoot)
        {
            _slotsManager = slotsManager;
            _levelManager = levelManager;
            _uiRoot = uiRoot;
        }

        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var dt = Time.time;

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = Offset;
            _activeEffect.Activate();
            var timeSpeed = _activeEffect.GetActionTime();
            // This is the hold time left after the flight: a duration of 1.5 and an action time of
            // 1.0 leave 0.5, and a negative result is clamped to 0 below.
            var time = _activeEffect.GetDuration() - timeSpeed;
            if (time < 0)
            {
                time = 0;
            }

            Camera gameCam = _uiRoot.GetCameraByTag(CameraTag.Camera_Game);
            // The slot's world position goes through game-camera viewport coordinates into
            // UI-camera world space, so the flight target lines up with the slot on screen.
            Vector3 gamePos = gameCam.WorldToViewportPoint(this.Slot.Position);
            Camera uiCam = _uiRoot.GetCameraByTag(CameraTag.Camera_UI);
            Vector3 tmpPos = uiCam.ViewportToWorldPoint(gamePos);
            tmpPos.z = -1f;
            // The lerp start gets z = 0, though the object was first placed with Offset's original
            // z.
            Offset = new Vector3(Offset.x, Offset.y, 0);
            while (true)
            {
                yield return null;

                float tmpTime = (Time.time - dt) / timeSpeed;
                // Vector3.Lerp clamps t at 1, so the last frame lands exactly on the target.
                _activeEffect.GameObject.transform.position = Vector3.Lerp(Offset, tmpPos, tmpTime);
                
                if (tmpTime >= 1f)
                {
                    break;
                }
            }
            
            yield return new WaitForSeconds(time);
            _activeEffect.Deactivate();
            
            PoolEffects.ReturnItem(TypeOfEffect,_activeEffect);
            
            OnPlayFinish();
        }
    }

    public class RemovedItemData
    {
        public ItemType itemType;
        public ISlot slot;
        public IItem item;
    }
}
