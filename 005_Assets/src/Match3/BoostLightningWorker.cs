/*
 * Animates one lightning bolt from a fixed source slot to each damaged slot in the list, starting
 * a bolt each frame on an external coroutine runner. Each bolt stretches out over 0.5 seconds,
 * plays that item's hit effect at the target unless the worker was stopped, pulls back over 0.1
 * seconds, and then returns to the effect pool. A shared counter tracks bolts that are still
 * outstanding: skipped items and finished bolts both decrement it, and work ends when it reaches
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
  public sealed class BoostLightningWorker : Worker
  {
    /// <summary>
    /// Bolts not yet finished; starts at the list count and drops once per skipped item or
    /// completed bolt.
    /// </summary>
    private int _counter;

    private List<TakeDamageItem> _removed;
    private readonly ISlot _lightningSlot;
    private readonly IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> _poolEffects;
    private readonly IEffectsManager _effectsManager;
    private readonly ICoroutine _coroutine;
    private readonly INotificationsManager<M3GameNotifications> _notificationManager;

    public BoostLightningWorker(ISlot lightningSlot,
      List<TakeDamageItem> removed,
      IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> poolEffects,
      IEffectsManager effectsManager,
      ICoroutine coroutine,
      INotificationsManager<M3GameNotifications>   notificationManager)
    {
      _lightningSlot = lightningSlot;
      _removed = removed;
      _poolEffects = poolEffects;
      _effectsManager = effectsManager;
      _coroutine = coroutine;
      _notificationManager = notificationManager;
    }

    public override bool WaitFinish => _wait;

    public override IEnumerator Start()
    {
      yield return null;
      _notificationManager.RaiseEvent(M3GameNotifications.lightning);
      // Set before any bolt starts, so a finishing bolt cannot see zero while others remain
      // unlaunched.
      _counter = _removed.Count;
      for (int i = 0; i < _removed.Count; i++)
      {
        if (IsStopped)
        {
          // A skipped item launches no bolt, so it counts as done at once.
          _counter--;
        }
        else
        {
          TakeDamageItem item = _removed[i];
          var lightning = _poolEffects.GetItem(TypeOfEffect.Lightning_effect);
          IStretchSprite bolt = lightning.GameObject.transform.GetComponentInChildren<IStretchSprite>();
          _coroutine.StartCoroutine(MoveBolt(bolt, item.slot, lightning, item.effect));
          yield return null;
        }
      }

      // Covers an empty list or every item being skipped, where no bolt exists to end the work.
      if (_counter == 0)
        OnEndWork();
    }

    private IEnumerator MoveBolt(IStretchSprite bolt,  ISlot slot, IEffectComponentHolder lightning, TypeOfEffect effect)
    {
      var time = 0.5f;
      var dt = 0f;
      var tm = Time.time;

      while (dt < 1 && !IsStopped && !bolt.IsNull())
      {
        // Normalised progress: for example, 0.25 s elapsed over 0.5 s gives 0.5, so the bolt tip
        // sits halfway to the target.
        dt = (Time.time - tm) / time;
        Vector3 pos = UnityEngine.Vector3.Lerp(_lightningSlot.Position, slot.Position, dt);
        bolt.Strech(_lightningSlot.Position, pos, false);
        yield return null;
      }

      // When stopped, the hit effect is skipped but the bolt is still returned to the pool below.
      if (!IsStopped)
      {
        _effectsManager.PlayEffect(slot, effect, UnityEngine.Vector3.zero, M3Utils.NullObject);
      }

      time = 0.1f;
      dt = 0f;
      tm = Time.time;

      while (dt < 1 && !IsStopped && !bolt.IsNull())
      {
        dt = (Time.time - tm) / time;
        Vector3 pos = UnityEngine.Vector3.Lerp(slot.Position, _lightningSlot.Position, dt);
        bolt.Strech(_lightningSlot.Position, pos, false);
        yield return null;
      }

      _poolEffects.ReturnItem(TypeOfEffect.Lightning_effect, lightning);
      _counter--;
      // The last bolt to finish ends the work.
      if (_counter <= 0)
      {
        _wait = false;
        OnEndWork();
      }
    }
  }
}
