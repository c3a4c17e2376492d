/*
 * Drives the tablet window's progress display. SetVisibleState switches on one GameObject for each
 * narrative state. The other setters fill the day and floor progress bars, their percentage texts
 * and the localized day and floor numbers.
 */
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.States.Narrative;
using LocalizationSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Common.Tablet
{
    /// <summary>
    /// A pair set in the inspector that links a narrative state to the object shown for it.
    /// </summary>
    [Serializable]
    public class TabletProgressViewPair
    {
        [SerializeField]
        private NarrativeStateTypes _type;

        [SerializeField]
        private GameObject _gameObject;

        public NarrativeStateTypes Type
        {
            get { return _type; }
        }

        public GameObject GameObject
        {
            get { return _gameObject; }
        }
    }

    public class TabletWindowProgressView : MonoBehaviour, ITabletWindowProgressView
    {
        [SerializeField]
        private TabletProgressViewPair[] _states;

        [SerializeField]
        private Slider _progressBarDay;

        [SerializeField]
        private Text _progressBarDayText;

        [SerializeField]
        private ComponentLocalizator _dayNumber;

        [SerializeField]
        private Slider _progressBarFloor;

        [SerializeField]
        private Text _progressBarFloorText;

        [SerializeField]
        private ComponentLocalizator _floorNumber;

        [SerializeField]
        private ComponentLocalizator _nextFloorNumber;

        public void SetVisibleState(NarrativeStateTypes state)
        {
            foreach (var tabletProgressViewPair in _states)
            {
                // Every pair is visited: matching entries turn on and all others turn off. A state
                // with no entry therefore hides them all.
                tabletProgressViewPair.GameObject.SetActive(tabletProgressViewPair.Type == state);
            }
        }

        public void SetStoryProgress(int progress, int max)
        {
            // A max of zero or less leaves the bar and text unchanged, which avoids a division by
            // zero.
            if (max > 0)
            {
                // For example, progress 3 and max 8 give 0.375, and the text is truncated to
                // "37%".
                var val = (float)progress / max;
                _progressBarDay.value = val;
                _progressBarDayText.text = ((int) (val*100)) + "%";
            }
        }

        public void SetDayNumber(int dayNumber)
        {
            // The number is passed to the localizator as a string parameter.
            _dayNumber.SetParameters(dayNumber.ToString());
        }

        public void SetFloorProgress(float progress)
        {
            // Expects a fraction from 0 to 1. A value of 0.999 shows "99%" because the cast
            // truncates.
            _progressBarFloor.value = progress;
            _progressBarFloorText.text = ((int)(progress * 100)) + "%";
        }

        public void SetFloorNumber(int floorNumber)
        {
            _floorNumber.SetParameters(floorNumber.ToString());
        }

        public void SetNextFloorNumber(int floorNumber)
        {
            _nextFloorNumber.SetParameters(floorNumber.ToString());
        }
    }
}
