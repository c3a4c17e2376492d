/*
 * Places a marker for each reward beside the scale from RuleVisualComponent: an arrow, a box and a
 * number. Init stores the rewards and switches the object off and on, so OnEnable starts a
 * coroutine. The coroutine waits one frame for the layout, then moves the arrow and box to the
 * midpoint of a reward's divider and the divider below it, and puts the number at the divider
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Match3Museum
{
    public class RuleVisualRewardsComponent : MonoBehaviour
    {
        [SerializeField] private RuleVisualComponent _ruleVisualComponent;
        [SerializeField] private List<GameObject> _arrowsList;
        [SerializeField] private List<GameObject> _boxesList;
        [SerializeField] private List<TextMeshProUGUI> _numbersList;
        
        private readonly List<CelebrationRewardFullInfo> _rewardInfoList = new List<CelebrationRewardFullInfo>();

        public void Init(List<CelebrationRewardFullInfo> rewardInfoList)
        {
            // Rewards are appended and kept, so every later enable positions the markers again.
            _rewardInfoList.AddRange(rewardInfoList);

            // Toggling forces OnEnable to run even when the object is already active.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        private void OnEnable()
        {
            // With no rewards, no coroutine starts, for example when the object is enabled before
            // Init.
            if (_rewardInfoList.Count > 0)
            {
                StartCoroutine(InitCoroutine());
            }
        }

        private IEnumerator InitCoroutine()
        {
            //wait for layout to be generated
            yield return null;
            
            foreach (var rewardInfo in _rewardInfoList)
            {
                // The reward's position in the list selects the arrow, box and number at that
                // index, so those lists need at least as many entries as there are rewards.
                var index = _rewardInfoList.IndexOf(rewardInfo);
                var arrow = _arrowsList[index];
                arrow.gameObject.SetActive(true);
                
                // NeededAmount n uses dividers n-2 and n-1. For example, n 1 uses index -1, the
                // bottom bar, together with index 0.
                var previousDivider = _ruleVisualComponent.GetDivider((rewardInfo.NeededAmount - 1) - 1);
                var divider = _ruleVisualComponent.GetDivider(rewardInfo.NeededAmount - 1);
                
                // Midpoint of the two dividers: y values 100 and 180 give 140.
                var newPosition = previousDivider.transform.localPosition.y + ((divider.transform.localPosition.y - previousDivider.transform.localPosition.y)/2);
                arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, newPosition, arrow.transform.localPosition.z);
                
                var box = _boxesList[index];
                box.transform.localPosition = new Vector3(box.transform.localPosition.x, newPosition, box.transform.localPosition.z);

                var numberText = _numbersList[index];
                numberText.transform.localPosition = new Vector3(numberText.transform.localPosition.x, divider.transform.localPosition.y, numberText.transform.localPosition.z);
                
                numberText.text = rewardInfo.NeededAmount.ToString();
            }
        }
    }
}
