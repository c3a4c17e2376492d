/*
 * Defines small command objects that each hold the arguments for one HUD change and apply it when
 * Do is called, so an update can be built in one place and run later. Most store their constructor
 * arguments in read-only fields and pass them unchanged to a single method on the hud view held by
 * the base class. A few read live state when Do runs instead. The money command checks lockers at
 * that point, the casual command queries the wallet, and the reattach command calls the buttons
 * attacher rather than the view.
 */
using Assets.scripts.Common.Bindings;
using Match3Museum;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetLeaderboardsAnimatorStateCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// The animator state name is passed through to the view untouched; it is not checked for
        /// null or empty here.
        /// </summary>
        private readonly string _state;
        public SetLeaderboardsAnimatorStateCommand(IHud hudView, string state) : base(hudView)
        {
            _state = state;
        }

        public override void Do()
        {
            _hudView.SetLeaderboardsAnimatorState(_state);
        }
    }
    public class SetGroupVisibleHudCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// Group and visibility are fixed at construction, so running the same command twice
        /// applies the same state again.
        /// </summary>
        private readonly HudGroupTypes _type;
        private readonly bool _visible;
        public SetGroupVisibleHudCommand(IHud hudView, HudGroupTypes type, bool visible) : base(hudView)
        {
            _type = type;
            _visible = visible;
        }

        public override void Do()
        {
            _hudView.SetGroupVisible(_type, _visible);
        }
    }
    public class ShowMaxLevelReachedNotificationHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _show;
        public ShowMaxLevelReachedNotificationHudCommand(IHud hudView, bool show) : base(hudView)
        {
            _show = show;
        }

        public override void Do()
        {
            _hudView.ShowMaxLevelReachedNotification(_show);
        }
    }

    public class SetGameOfWhalesOfferInfoHudCommand : BaseUpdateHudCommand
    {
        private readonly SpecialOffer _specialOffer;
        /// <summary>
        /// The offer defaults to null, and that null is passed to the view as is when Do runs.
        /// </summary>
        public SetGameOfWhalesOfferInfoHudCommand(IHud hudView, SpecialOffer specialOffer = null) : base(hudView)
        {
            _specialOffer = specialOffer;
        }

        public override void Do()
        {
            _hudView.SetGameOfWhalesOfferInfo(_specialOffer);
        }
    }
    public class SetMoneyHudCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// Queried when Do runs, not at construction, so the locker state that counts is the one
        /// current at execution.
        /// </summary>
        private readonly IHUDVisualMoneyValueHolder _visualMoneyValueHolder;
        private readonly int _money;
        /// <summary>
        /// When true, the money value is written even while lockers are active.
        /// </summary>
        private readonly bool _canIgnoreLockers;
        public SetMoneyHudCommand(IHud hudView, IHUDVisualMoneyValueHolder visualMoneyValueHolder, int money, bool canIgnoreLockers = false) : base(hudView)
        {
            _visualMoneyValueHolder = visualMoneyValueHolder;
            _money = money;
            _canIgnoreLockers = canIgnoreLockers;
        }

        public override void Do()
        {
            // Worked cases: with AnyLockers false the value is written. With AnyLockers true and
            // _canIgnoreLockers false the write is skipped, and the HUD keeps showing its previous
            // amount. With AnyLockers true and _canIgnoreLockers true the value is written.
            if (!_visualMoneyValueHolder.AnyLockers || _canIgnoreLockers)
            {
                _hudView.SetMoney(_money);
            }
        }
    }
    public class SetGalleryButtonStateHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _isUnlocked;
        public SetGalleryButtonStateHudCommand(IHud hudView, bool isUnlocked) : base(hudView)
        {
            _isUnlocked = isUnlocked;
        }

        public override void Do()
        {
            _hudView.SetGalleryButtonState(_isUnlocked);
        }
    }
    public class SetCasualHudCommand : BaseUpdateHudCommand
    {
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IPlayerWallet _playerWallet;
        /// <summary>
        /// Unlike most commands here, no amount is passed in; it is read from the wallet when Do
        /// runs.
        /// </summary>
        public SetCasualHudCommand(ICurrencyBindings currencyBindings, IPlayerWallet playerWallet, IHud hudView) : base(hudView)
        {
            _currencyBindings = currencyBindings;
            _playerWallet = playerWallet;
        }

        public override void Do()
        {
            // The currency that counts as the celebration currency is looked up from the bindings
            // at execution time, not at construction.
            global::Common.CurrencyItemType type = _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Celebration);
            // If no currency is bound to the celebration group, the HUD is not touched and keeps
            // whatever value it last showed.
            if (type != global::Common.CurrencyItemType.Unknown)
            {
                int amount = _playerWallet.GetAmountByCurrency(type);
                _hudView.SetCasual(amount);
            }
        }
    }
    public class SetStarsHudCommand : BaseUpdateHudCommand
    {
        private readonly int _stars;
        private readonly Sprite _icon;
        /// <summary>
        /// The icon is optional; null is passed to SetStars when none is given.
        /// </summary>
        public SetStarsHudCommand(IHud hudView, int stars, Sprite icon = null) : base(hudView)
        {
            _stars = stars;
            _icon = icon;
        }

        public override void Do()
        {
            _hudView.SetStars(_stars, _icon);
        }
    }
    public class SetDoubloonsHudCommand : BaseUpdateHudCommand
    {
        private readonly int _doublons;
        public SetDoubloonsHudCommand(IHud hudView, int doublons) : base(hudView)
        {
            _doublons = doublons;
        }

        public override void Do()
        {
            _hudView.SetDoubloons(_doublons);
        }
    }
    public class PlayLoseLifeAnimationHudCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// This command carries no data; Do only triggers the view animation.
        /// </summary>
        public PlayLoseLifeAnimationHudCommand(IHud hudView) : base(hudView) { }

        public override void Do()
        {
            _hudView.PlayLoseLifeAnimation();
        }
    }
    public class ApplyForWideResolutionsHudCommand : BaseUpdateHudCommand
    {
        public ApplyForWideResolutionsHudCommand(IHud hudView) : base(hudView) { }

        public override void Do()
        {
            _hudView.ApplyForWideResolutions();
        }
    }
    public class ReattachM3ButtonCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// Do uses this attacher instead of the hud view, so the view reference given to the base
        /// is not used by this command.
        /// </summary>
        private readonly IM3ButtonsAttacher _buttonsAttacher;
        public ReattachM3ButtonCommand(IHud hudView, IM3ButtonsAttacher buttonsAttacher) : base(hudView)
        {
            _buttonsAttacher = buttonsAttacher;
        }

        public override void Do()
        {
            _buttonsAttacher.ReAttachM3Button();
        }
    }
    public class ShowFBButtonHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _show;
        private readonly int _coins;
        private readonly bool _interactive;
        /// <summary>
        /// Visibility, coin count and interactivity are captured together and applied in one view
        /// call.
        /// </summary>
        public ShowFBButtonHudCommand(IHud hudView, bool show, int coins, bool interactive) : base(hudView)
        {
            _show = show;
            _coins = coins;
            _interactive = interactive;
        }

        public override void Do()
        {
            _hudView.ShowFBButton(_show, _coins, _interactive);
        }
    }
    public class ShowWoFButtonHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _show;
        public ShowWoFButtonHudCommand(IHud hudView, bool show) : base(hudView)
        {
            _show = show;
        }

        public override void Do()
        {
            _hudView.ShowWoFButton(_show);
        }
    }
    public class ShowFBCommunityButtonCommand : BaseUpdateHudCommand
    {
        private readonly bool _show;
        public ShowFBCommunityButtonCommand(IHud hudView, bool show) : base(hudView)
        {
            _show = show;
        }

        public override void Do()
        {
            _hudView.ShowFBCommunityButton(_show);
        }
    }
    public class ShowMach3ButtonHudCommand : BaseUpdateHudCommand
    {
        public ShowMach3ButtonHudCommand(IHud hudView) : base(hudView) { }

        public override void Do()
        {
            _hudView.ShowMach3Button();
        }
    }
    public class PlayMatch3ButtonAnimationHudCommand : BaseUpdateHudCommand
    {
        public PlayMatch3ButtonAnimationHudCommand(IHud hudView) : base(hudView) { }

        public override void Do()
        {
            _hudView.PlayMatch3ButtonAnimation();
        }
    }
    public class SetActionsHudCommand : BaseUpdateHudCommand
    {
        /// <summary>
        /// The list is kept by reference, not copied, so edits made to it between construction and
        /// Do reach the view.
        /// </summary>
        private readonly List<ActionInProgress> _actions;
        public SetActionsHudCommand(IHud hudView, List<ActionInProgress> actions) : base(hudView)
        {
            _actions = actions;
        }

        public override void Do()
        {
            _hudView.SetActions(_actions);
        }
    }
}
