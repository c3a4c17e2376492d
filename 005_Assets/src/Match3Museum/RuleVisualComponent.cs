/*
 * Builds a vertical progress scale. Init clones the bar prototype totalProgress - 1 times under
 * the prototype's parent and pads the layout by half a segment at the top and bottom. GetDivider
 * maps a step index to a divider object, with the bottom and top bars at the two ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class RuleVisualComponent : MonoBehaviour
    {
        [SerializeField] private GameObject _barPrototype;
        [SerializeField] private GameObject _bottomBar;
        [SerializeField] private GameObject _topBar;
        [SerializeField] private VerticalLayoutGroup _verticalLayoutGroup;
        [SerializeField] private RectTransform _rectTransform;
        
        private List<GameObject> _barsList = new List<GameObject>();
        private int _totalProgress;

        public void Init(int totalProgress)
        {
            _totalProgress = totalProgress;
            
            for (var i = 0; i < totalProgress - 1; i++)
            {
                var bar = Instantiate(_barPrototype);
                bar.SetActive(true);
                bar.transform.SetParent(_barPrototype.transform.parent);
                bar.transform.localScale = Vector3.one;

                _barsList.Add(bar);
            }

            // One segment is the height divided by totalProgress - 1, and the padding is half of
            // that. For example, height 400 with total 5 gives 400 / 4 / 2 = 50.
            var layoutOffset = (int)((_rectTransform.sizeDelta.y / (totalProgress - 1))/2);

            _verticalLayoutGroup.padding.top = layoutOffset;
            _verticalLayoutGroup.padding.bottom = layoutOffset;
        }

        public GameObject GetDivider(int index)
        {
            // With total 5: index -1 gives the bottom bar, 0 gives _barsList[3], 3 gives
            // _barsList[0], and 4 gives the top bar. Larger indexes pick bars that were added
            // earlier.
            var barIndex = _totalProgress - 1 - 1 - index;
            if (barIndex == -1)
            {
                return _topBar;
            }

            if (barIndex == _totalProgress - 1)
            {
                return _bottomBar;
            }

            return _barsList[barIndex];
        }
        
    }
}
