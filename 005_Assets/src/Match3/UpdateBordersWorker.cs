/*
 * Plays the break or destroy effect for one border of a slot, chosen from the remaining hp and the
 * side the border is on. It then writes that hp into the slot's special layer and ends the work.
 * The hp is applied only after the effect's wait time has passed, so the visual change follows the
 * animation.
 */
using Common;
using System.Collections;

namespace Match3
{
    public sealed class UpdateBordersWorker : Worker
    {
        /// <summary>
        /// Remaining hp after the hit; only the values 0, 1 and 2 select an effect.
        /// </summary>
        private readonly int _hp;
        private readonly int _maxHp;
        private readonly Border _border;
        private readonly ISlot _slot;
        private readonly IEffectsManager _effectsManager;

        public UpdateBordersWorker(int hp, int maxHp, Border border, ISlot slot, IEffectsManager effectsManager)
        {
            _hp = hp;
            _maxHp = maxHp;
            _border = border;
            _slot = slot;
            _effectsManager = effectsManager;
        }

        public override bool WaitFinish => false;

        public override bool CanWork => true;

        public override IEnumerator Start()
        {
            TypeOfEffect typeOfEffect = TypeOfEffect.Undefined;

            // An hp of 0 selects a destroy effect, 1 a break effect and 2 a break2 effect; for
            // example, hp 1 on a border_left gives durable_border_left_break. Any other hp, or a
            // border type outside the four sides, leaves the effect as Undefined.
            switch (_hp)
            {
                case 0:
                    switch (_border.border)
                    {
                        case ItemType.border_top:
                            typeOfEffect = TypeOfEffect.durable_border_top_destroy;
                            break;
                        case ItemType.border_left:
                            typeOfEffect = TypeOfEffect.durable_border_left_destroy;
                            break;
                        case ItemType.border_right:
                            typeOfEffect = TypeOfEffect.durable_border_right_destroy;
                            break;
                        case ItemType.border_bottom:
                            typeOfEffect = TypeOfEffect.durable_border_bottom_destroy;
                            break;
                    }
                    break;

                case 1:
                    switch (_border.border)
                    {
                        case ItemType.border_top:
                            typeOfEffect = TypeOfEffect.durable_border_top_break;
                            break;
                        case ItemType.border_left:
                            typeOfEffect = TypeOfEffect.durable_border_left_break;
                            break;
                        case ItemType.border_right:
                            typeOfEffect = TypeOfEffect.durable_border_right_break;
                            break;
                        case ItemType.border_bottom:
                            typeOfEffect = TypeOfEffect.durable_border_bottom_break;
                            break;
                    }
                    break;

                case 2:
                    switch (_border.border)
                    {
                        case ItemType.border_top:
                            typeOfEffect = TypeOfEffect.durable_border_top_break2;
                            break;
                        case ItemType.border_left:
                            typeOfEffect = TypeOfEffect.durable_border_left_break2;
                            break;
                        case ItemType.border_right:
                            typeOfEffect = TypeOfEffect.durable_border_right_break2;
                            break;
                        case ItemType.border_bottom:
                            typeOfEffect = TypeOfEffect.durable_border_bottom_break2;
                            break;
                    }
                    break;
            }

            // With Undefined, no effect plays and the hp is applied without delay.
            if (typeOfEffect != TypeOfEffect.Undefined)
            {
                var effect = _effectsManager.PlayEffect(_slot, typeOfEffect, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);

                // If no effect or no active effect comes back, there is nothing to wait for and
                // the update happens at once.
                if (effect != null && effect.ActiveEffect != null)
                {
                    yield return new UnityEngine.WaitForSeconds(effect.ActiveEffect.GetWaitTime());
                }
            }

            // Runs after any wait, so the slot's border visuals change once the effect has been
            // shown.
            _slot.SetSpecialLayerHp(_hp, _maxHp, _border);
            IsWorking = false;
            OnEndWork(null);
        }
    }
}
