/*
 * Plays a kill effect and raises a game notification for each scored match in the RateData list
 * from Initialize, then ends its step only after every played effect reports finishing. Start
 * subscribes to the effects manager's finish event, counts each effect it starts and records the
 * slot index of every entry. OnPlayEffectFinish counts down for finish events on recorded slots,
 * unsubscribing and ending work at zero. Initialize must run before Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class CollectItemWorker : Worker
    {
        /// <summary>
        /// Effects still awaited: raised once per effect played in Start and lowered in
        /// OnPlayEffectFinish.
        /// </summary>
        private int _counter;
        private List<RateData> _arrRateData;
        private readonly IEffectsManager _effectsManager;
        private readonly INotificationsManager<M3GameNotifications> _notificationManager;

        /// <summary>
        /// Used only as a set of slot indices: values are always 0 and only key presence is
        /// checked.
        /// </summary>
        private Dictionary<int, int> slotInidices = new Dictionary<int, int>();

        public CollectItemWorker(IEffectsManager effectsManager, INotificationsManager<M3GameNotifications> notificationManager)
        {
            _effectsManager = effectsManager;
            _notificationManager = notificationManager;
        }

        public override bool WaitFinish
        {
            get { return false; }
        }

        public override void Initialize(params object[] args)
        {
            _arrRateData = (List<RateData>)args[0];
        }

        public override IEnumerator Start()
        {
            // To prevent straight performing in the same frame without visual effect
            yield return null;
            // Subscribed before any effect starts, so finish events for the effects started below
            // can be counted.
            _effectsManager.PlayEffectFinish += OnPlayEffectFinish;

            _counter = 0;

            for (int i = 0; i < this._arrRateData.Count; i++)
            {
                RateData data = this._arrRateData[i];

                slotInidices[data.slot.Index] = 0;

                // Default notification, replaced only for rates 3 to 6. Entries with rate 0 or
                // less, or with neither direction flag, play nothing and are not counted.
                M3GameNotifications notification = M3GameNotifications.m7;
                if (data.rate > 0)
                {
                    if (data.isHorizontal)
                    {
                        TypeOfEffect typeOfEffect = TypeOfEffect.Undefined;

                        // Example: a horizontal match of 4 plays Kill_4_horizontal and raises m4.
                        // A rate of 7 keeps Undefined and m7 but is still counted.
                        switch (data.rate)
                        {
                            case 3:
                                typeOfEffect = TypeOfEffect.Kill_3_horizontal;
                                notification = M3GameNotifications.m3;
                                break;
                            case 4:
                                typeOfEffect = TypeOfEffect.Kill_4_horizontal;
                                notification = M3GameNotifications.m4;
                                break;
                            case 5:
                                typeOfEffect = TypeOfEffect.Kill_5_horizontal;
                                notification = M3GameNotifications.m5;
                                break;
                            case 6:
                                typeOfEffect = TypeOfEffect.Kill_6_horizontal;
                                notification = M3GameNotifications.m6;
                                break;
                        }

                        _counter++;
                        _effectsManager.PlayEffect(data.slot, typeOfEffect, Vector3.zero, M3Utils.NullObject);
                        _notificationManager.RaiseEvent(notification);
                    }
                    else if (data.isVertical)
                    {
                        TypeOfEffect typeOfEffect = TypeOfEffect.Undefined;

                        // Same mapping with vertical effect types; the horizontal branch wins when
                        // both flags are set.
                        switch (data.rate)
                        {
                            case 3:
                                typeOfEffect = TypeOfEffect.Kill_3;
                                notification = M3GameNotifications.m3;
                                break;
                            case 4:
                                typeOfEffect = TypeOfEffect.Kill_4;
                                notification = M3GameNotifications.m4;
                                break;
                            case 5:
                                typeOfEffect = TypeOfEffect.Kill_5;
                                notification = M3GameNotifications.m5;
                                break;
                            case 6:
                                typeOfEffect = TypeOfEffect.Kill_6;
                                notification = M3GameNotifications.m6;
                                break;
                        }

                        _counter++;
                        _effectsManager.PlayEffect(data.slot, typeOfEffect, Vector3.zero, M3Utils.NullObject);
                        _notificationManager.RaiseEvent(notification);
                    }
                }
            }

            // Only entries that played an effect are counted; with none the step ends at once.
            if (_counter <= 0)
            {
                _effectsManager.PlayEffectFinish -= OnPlayEffectFinish;
                OnEndWork(null);
            }

            yield return null;
        }

        private void OnPlayEffectFinish(object sender, EventArgsGeneric<ISlot, TypeOfEffect, object> e)
        {
            if (slotInidices.ContainsKey(e.Object1.Index))
            {
                _counter--;

                // Example: three effects started give 3, and the third matching finish event
                // brings it to 0, unsubscribing and ending the step.
                if (_counter <= 0)
                {
                    _effectsManager.PlayEffectFinish -= OnPlayEffectFinish;

                    OnEndWork(null);
                }
            }
        }
    }
}
