/*
 * Base for controllers that fly a currency amount into the win window. StartAnimation gets a
 * move-holder source from the config, subscribes to three manager events and starts the manager
 * with AddedAmount and the window's transforms. As moves progress, one event adds to CurrentAmount
 * and another subtracts from AddedAmount, and each new value is pushed to the subclass. When
 * AllMovesDone arrives for this source, the handlers are removed and the finish is raised. Every
 * handler filters on the stored source, because the manager can report events for other sources.
 */
using Assets.External.Match3.scripts._api.Celebrations;

namespace Match3Museum
{
    public abstract class WinWindowAnimationBaseWithCurrencyController : WinWindowAnimationBaseController
    {
        /// <summary>
        /// Set by StartAnimation and compared by reference in every event handler. It is null until
        /// StartAnimation runs.
        /// </summary>
        private AnimationMoveHolderSource _animationMoveHolderSource;

        public Common.ICoroutine Coroutine { get; private set; }
        public IAnimationMoveHolderManager AnimationMoveHolderManager { get; private set;}
        public IWinWindowConfig WinWindowConfig { get; private set; }
        
        public Common.CurrencyItemType CurrencyItemType { get; private set; }
        
        public int CurrentAmount { get; private set; }
        /// <summary>
        /// Publicly settable, so a caller can change how much will fly before StartAnimation reads
        /// it.
        /// </summary>
        public int AddedAmount { get; set; }

        protected WinWindowAnimationBaseWithCurrencyController(WinWindow winWindow, Common.ICoroutine coroutine, 
            IAnimationMoveHolderManager animationMoveHolderManager, IWinWindowConfig winWindowConfig, 
            Common.CurrencyItemType currencyItemType, int currentAmount, int addedAmount)
            : base(winWindow)
        {
            Coroutine = coroutine;
            AnimationMoveHolderManager = animationMoveHolderManager;
            WinWindowConfig = winWindowConfig;
            
            CurrencyItemType = currencyItemType;
            CurrentAmount = currentAmount;
            AddedAmount = addedAmount;
        }

        public abstract void SetCurrentValue(int amount);
        public abstract void SetAddedValue(int amount);

        protected void StartAnimation(Common.CurrencyItemType type, CelebrationType celebrationType = CelebrationType.None)
        {
            // The source is stored before subscribing, so the handlers can tell this animation's
            // events apart from others.
            _animationMoveHolderSource = GetAnimationMoveHolderSourceByType(type, celebrationType);
              
            AnimationMoveHolderManager.AllMovesDone += AnimationMoveHolderManagerOnAllMovesDone;
            AnimationMoveHolderManager.AddedValueIncreased += AnimationMoveHolderManagerOnAddedValueIncreased;
            AnimationMoveHolderManager.RemovedValueDecreased += AnimationMoveHolderManagerOnRemovedValueDecreased;
                                      
            // AddedAmount is passed as the amount to move. The start position and end transform
            // both come from the window, chosen by the source.
            AnimationMoveHolderManager.StartAnimation(
                _animationMoveHolderSource, 
                type, 
                AddedAmount, 
                WinWindow.GetStartTransformByType(_animationMoveHolderSource).position,  
                WinWindow.transform,  
                WinWindow.GetEndTransformByType(_animationMoveHolderSource),
                celebrationType);
        }

        protected virtual void AnimationMoveHolderManagerOnAllMovesDone(object sender, Common.EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            // Events for other sources on the shared manager are ignored, and this controller's
            // subscriptions stay in place.
            if (e.SomeObject == _animationMoveHolderSource)
            {
                AnimationMoveHolderManager.AllMovesDone -= AnimationMoveHolderManagerOnAllMovesDone;
                AnimationMoveHolderManager.AddedValueIncreased -= AnimationMoveHolderManagerOnAddedValueIncreased;
                AnimationMoveHolderManager.RemovedValueDecreased -= AnimationMoveHolderManagerOnRemovedValueDecreased;
                OnAnimationMoveHolderManagerAnimationFinished();
            }
        }

        /// <summary>
        /// Subclasses can override this to add steps around the finish. The base version only
        /// raises AnimationFinished.
        /// </summary>
        protected virtual void OnAnimationMoveHolderManagerAnimationFinished()
        {
            OnAnimationFinished();
        }

        private void AnimationMoveHolderManagerOnRemovedValueDecreased(object sender, Common.EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == _animationMoveHolderSource)
            {
                // Example: with AddedAmount 30 and a decrease of 10, the pending amount becomes 20
                // and is shown through SetAddedValue.
                AddedAmount -= e.SomeSecondObject;
                SetAddedValue(AddedAmount);
            }
        }

        private void AnimationMoveHolderManagerOnAddedValueIncreased(object sender, Common.EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == _animationMoveHolderSource)
            {
                // Example: with CurrentAmount 100 and an increase of 10, the displayed total
                // becomes 110.
                CurrentAmount += e.SomeSecondObject;
                SetCurrentValue(CurrentAmount);
            }
        }
        
        private AnimationMoveHolderSource GetAnimationMoveHolderSourceByType(Common.CurrencyItemType type, CelebrationType celebrationType)
        {
            return WinWindowConfig.GetAnimationMoveHolderSource(type, celebrationType);
        }
    }
}
