/*
 * Shows the reward and current coin amounts and passes open, close-start and close-finish moments
 * on as events. Those events fire only when something calls the public OpenEvent,
 * CloseStartedEvent or CloseFinishedEvent methods, and hiding starts through the Animator's Hide
 * trigger.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ThanksForWatchingWindow : BaseView
{
    public event EventHandler Open;
    public event EventHandler CloseStarted;
    public event EventHandler CloseFinished;
    
    [SerializeField] private Text _rewardText;
    [SerializeField] private Text _currentMoneyText;
    [SerializeField] private Animator _animator;
    [SerializeField] private Transform _moneyParent;
    [SerializeField] private Transform _currentParent;
    [SerializeField] private GameObject _rewardParent;

    public Transform MoneyParent => _moneyParent;
    public Transform CurrentMoneyParent => _currentParent;

    public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
    {
    }

    public override void RegisterManagedUIElements(IWindow owner)
    {
    }
    
    public void OpenEvent()
    {
        Open?.Invoke(this, EventArgs.Empty);
    }

    public void CloseStartedEvent()
    {
        CloseStarted?.Invoke(this, EventArgs.Empty);
    }

    public void CloseFinishedEvent()
    {
        CloseFinished?.Invoke(this, EventArgs.Empty);
    }

    public void SetReward(int rewardAmount)
    {
        _rewardText.text = $"{rewardAmount}";

        // Once the reward reaches zero its group is hidden, and nothing in this class shows it
        // again.
        if (rewardAmount == 0)
        {
            _rewardParent.SetActive(false);
        }
    }

    public void SetCurrentAmount(int currentAmount)
    {
        _currentMoneyText.text = $"{currentAmount}";
    }

    public void StartHideAnimation()
    {
        // Starts the hide transition; CloseFinished fires only when CloseFinishedEvent is later
        // called.
        _animator.SetTrigger("Hide");
    }
}
