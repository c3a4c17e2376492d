/*
 * Hides each removed item and plays a destroy effect at its slot, passing the item data along with
 * the effect. Each item is marked deleted only when its effect reports that it has finished. End
 * of work is signalled as soon as all effects have been started, so the worker does not wait for
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using Common;

namespace Match3
{
  /// <summary>
  /// One lightning target: the slot to strike and the effect played there, which defaults to
  /// LightningHit.
  /// </summary>
  public class TakeDamageItem
  {
    public ItemType type;
    public ISlot slot;
    public TypeOfEffect effect = TypeOfEffect.LightningHit;
  }

  public sealed class RemoveItemByLightningWorker : Worker
  {
    private List<RemovedItemData> _removedData;
    private int _count;
    private IEffectsManager _effectsManager;
    private readonly IItemsManager _itemsManager;

    public RemoveItemByLightningWorker(List<RemovedItemData> removedData, IEffectsManager effectsManager,  IItemsManager itemsManager)
    {
      _removedData = removedData;
      _effectsManager = effectsManager;
      _itemsManager = itemsManager;
    }

    public override IEnumerator Start()
    {
      _count = _removedData.Count;
      for (int i = 0; i < _count; i++)
      {
        RemovedItemData itemData = _removedData[i];
        if (itemData.item != null)
        {
          itemData.item.UpdateVisual();
          itemData.item.Hide();
        }

        IEffect ieffect = _effectsManager.PlayEffect(itemData.slot, TypeOfEffect.ItemDestroy, UnityEngine.Vector3.zero, itemData);
        ieffect.PlayFihish += OnEffectFinish;
      }

      // Finishing here does not wait for the destroy effects; deletion happens later in the finish
      // handler.
      OnEndWork();

      yield return null;
    }

    private void OnEffectFinish(object sender, EventArgsGeneric<ISlot, TypeOfEffect, object> e)
    {
      ((IEffect)sender).PlayFihish -= OnEffectFinish;
      // Expects the effect's third payload to be the RemovedItemData that Start passed to
      // PlayEffect.
      RemovedItemData removedItem = (RemovedItemData)e.Object3;
      if(removedItem.item != null)
        removedItem.item.MarkAsDeleted();
    }
  }
}
