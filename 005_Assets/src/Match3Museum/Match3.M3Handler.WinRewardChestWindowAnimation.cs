/*
 * Win window animation step that plays a chest opening. Init takes the window's reward animation
 * view. Play raises the gallery_chest game notification, subscribes to the view's chest-finished
 * event, and starts the view with the prototype and currency type. When the chest animation ends,
 * the handler unsubscribes before reporting completion, so each Play finishes the step once.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class ChestRewardWinWindowAnimationController : WinWindowAnimationBaseController
    {
        private readonly INotificationsManager<Match3.M3GameNotifications> _notificationsManager;

        public ChestRewardWinWindowAnimationController(INotificationsManager<Match3.M3GameNotifications> notificationsManager, 
            WinWindow winWindow, CurrencyItemType currencyItemType, GameObject prototype)
            : base(winWindow)
        {
            _notificationsManager = notificationsManager;
            CurrencyItemType = currencyItemType;
            Prototype = prototype;
        }

        public CurrencyItemType CurrencyItemType { get; private set; }

        public GameObject Prototype { get; private set; }

        private ChestRewardWinWindowAnimationView _view;

        public override void Init()
        {
            _view = WinWindow.RewardWinWindowAnimationView;
        }

        public override void Play()
        {
            _notificationsManager.RaiseEvent(Match3.M3GameNotifications.gallery_chest);
            // Subscribing before starting the view means a finish raised during the Play call is
            // still caught.
            _view.ChestAnimationFinished += ViewOnChestAnimationFinished;
            _view.Play(Prototype, CurrencyItemType);    
        }

        private void ViewOnChestAnimationFinished(object sender, EventArgs eventArgs)
        {
            _view.ChestAnimationFinished -= ViewOnChestAnimationFinished;
            OnAnimationFinished();
        }
    }
}
