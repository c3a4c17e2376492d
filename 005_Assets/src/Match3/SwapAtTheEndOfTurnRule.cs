/*
 * On each gameplay turn event, scans every field cell. Each item with zero HpFx whose properties
 * list end-of-turn types gets its properties replaced by a randomly chosen one of those types.
 * After a replacement, cat types also get a switch animation and raise a mask-swap notification.
 */
using System;
using Common;
using UnityEngine;

namespace Match3
{
    public class SwapAtTheEndOfTurnRule : IM3Rule
    {
        private readonly IGamePlayEvents _gamePlayEvents;
        private readonly ILevelConfig _levelConfig;
        private readonly ISlotsManager _slotsManager;
        private readonly IItemsConfig _itemsConfig;
        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;

        
        public SwapAtTheEndOfTurnRule(IGamePlayEvents gamePlayEvents, ILevelConfig levelConfig,
            ISlotsManager slotsManager, IItemsConfig itemsConfig,
            INotificationsManager<M3GameNotifications> notificationsManager)
        {
            _gamePlayEvents = gamePlayEvents;
            _levelConfig = levelConfig;
            _slotsManager = slotsManager;
            _itemsConfig = itemsConfig;
            _notificationsManager = notificationsManager;
            // From here on, every Turn event runs the end-of-turn check.
            _gamePlayEvents.Turn += HandleTurn;
        }

        private void HandleTurn(object sender, EventArgs e)
        {
            CheckEndOfTurn();
        }

        private void CheckEndOfTurn()
        {
            // Cells are visited column by column: x runs from 0 to FieldSize.x minus 1, and for
            // each x, y runs from 0 to FieldSize.y minus 1.
            for (int i = 0; i < _levelConfig.FieldSize.x; i++)
            {
                for (int j = 0; j < _levelConfig.FieldSize.y; j++)
                {
                    ISlot slot = _slotsManager.GetSlot(new Vector2Int(i, j));
                    // Only items with HpFx exactly 0 and a non-empty end-of-turn list change. The
                    // null checks come first, so the later member accesses are skipped for empty
                    // slots or items without properties.
                    if (slot.Item != null && slot.Item.HpFx == 0 && slot.Item.ItemProperties != null &&
                        slot.Item.ItemProperties.ItemTypesAtTheEndOfTurn.Count > 0)
                    {
                        // Range with int arguments excludes the maximum, so for a list of 2 types
                        // the index is 0 or 1.
                        ItemType type = slot.Item.ItemProperties.ItemTypesAtTheEndOfTurn[
                            UnityEngine.Random.Range(0, slot.Item.ItemProperties.ItemTypesAtTheEndOfTurn.Count)];
                        // The config's properties for the chosen type are passed to a new
                        // ItemProperties, and that new object, not the config's, is set on the
                        // item.
                        ItemProperties properties = new ItemProperties(_itemsConfig.GetItemProperties(type));
                        slot.Item.SetItemProperties(properties);
                        // The animation depends on the new type. Regular cats get
                        // mask_cat_switch_0-1 and invulnerable cats get mask_cat_switch_1-0. For
                        // any other type, no special animation is set here.
                        string animation = GetSpecialAnimation(properties.ItemType);
                        if (animation != null)
                        {
                            slot.Item.SetItemSpecialAnimation(animation);
                        }

                        // Called for every replacement, but only cat types raise an event.
                        SendNotification(properties.ItemType);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for any type outside the ten cat cases, which the caller treats as no
        /// animation.
        /// </summary>
        private string GetSpecialAnimation(ItemType type)
        {
            switch (type)
            {
                case ItemType.m3_cat_01:
                case ItemType.m3_cat_02:
                case ItemType.m3_cat_03:
                case ItemType.m3_cat_04:
                case ItemType.m3_cat_05:
                    return "mask_cat_switch_0-1";
                case ItemType.m3_cat_invul_01:
                case ItemType.m3_cat_invul_02:
                case ItemType.m3_cat_invul_03:
                case ItemType.m3_cat_invul_04:
                case ItemType.m3_cat_invul_05:
                    return "mask_cat_switch_1-0";
            }

            return null;
        }

        /// <summary>
        /// Regular and invulnerable cat types raise the same mask_swap notification. Any other type
        /// sends nothing.
        /// </summary>
        private void SendNotification(ItemType type)
        {
            switch (type)
            {
                case ItemType.m3_cat_01:
                case ItemType.m3_cat_02:
                case ItemType.m3_cat_03:
                case ItemType.m3_cat_04:
                case ItemType.m3_cat_05:
                case ItemType.m3_cat_invul_01:
                case ItemType.m3_cat_invul_02:
                case ItemType.m3_cat_invul_03:
                case ItemType.m3_cat_invul_04:
                case ItemType.m3_cat_invul_05:
                    _notificationsManager.RaiseEvent(M3GameNotifications.mask_swap);
                    break;
            }
        }
    }
}
