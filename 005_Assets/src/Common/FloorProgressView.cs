/*
 * Drives the gallery floor HUD: a row of picture markers cloned from a template, left and right
 * scroll arrows, and a fade of the whole panel. SetPictures rebuilds the markers.
 * SetCurrentPictureIndex highlights one marker and shows an arrow only where there is a neighbour
 * to scroll to. The show and hide methods share one alpha tween. The binder given to
 * BindInteractiveUIElements is kept, so markers created later are bound too.
 */
using System.Collections.Generic;
using Assets.scripts._ipml.UI.Gallery;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

namespace Common
{
    public class FloorProgressView : MonoBehaviour
    {
        [SerializeField] private HUDPictureItemView _pictureTemplate;
        [SerializeField] private CanvasGroup _canvasGroup;

        [SerializeField] private CanvasGroup _leftArrow;
        [SerializeField] private CanvasGroup _rightArrow;

        private readonly List<HUDPictureItemView> _pictures = new List<HUDPictureItemView>();

        private Dictionary<FloorScrollArrowTypes, FloorScrollArrow> _arrows = new Dictionary<FloorScrollArrowTypes, FloorScrollArrow>();

        private IUIBinder<EventSources> _binder;

        private Tweener _currentAnimationTweener;

        /// <summary>
        /// Delay before the panel fades out, applied only when the fade starts from fully visible.
        /// </summary>
        [SerializeField]
        private float _hideGalleryButtonsDuration = 3f;

        private void Awake()
        {
            // Both arrows start with status false, so they count as hidden until
            // SetCurrentPictureIndex turns them on.
            _arrows = new Dictionary<FloorScrollArrowTypes, FloorScrollArrow>
            {
                {FloorScrollArrowTypes.Left, new FloorScrollArrow(_leftArrow, false)},
                {FloorScrollArrowTypes.Right, new FloorScrollArrow(_rightArrow, false)}
            };
        }

        private void OnDestroy()
        {
            _arrows.Clear();
        }


        public void SetPictures(HUDPictureItemDescription[] pictures)
        {
            // Old markers are released from the binder under the same index they were bound with,
            // before their objects are destroyed.
            for (int i = 0; i < _pictures.Count; i++)
            {
                if (_binder != null)
                {
                    _pictures[i].UnbindInteractiveUIElements(_binder, i);
                }

                Destroy(_pictures[i].gameObject);
            }

            _pictures.Clear();

            for (int i = 0; i < pictures.Length; i++)
            {
                HUDPictureItemDescription pictureDescription = pictures[i];

                // Each copy goes under the template's parent, gets its scale reset to one after
                // reparenting, and is activated only at the end.
                GameObject pictureObject = Instantiate(_pictureTemplate.gameObject);
                pictureObject.transform.SetParent(_pictureTemplate.transform.parent);
                pictureObject.transform.localScale = Vector3.one;

                HUDPictureItemView pictureView = pictureObject.GetComponent<HUDPictureItemView>();
                pictureView.SetProfileRelatedState(pictureDescription.IsFinished, pictureDescription.IsLocked, pictureDescription.IsNewItem);

                if (_binder != null)
                {
                    // The loop index is the binder id, matching what UnbindInteractiveUIElements
                    // releases on the next rebuild.
                    pictureView.BindInteractiveUIElements(_binder, i);
                }

                _pictures.Add(pictureView);

                pictureObject.SetActive(true);
            }
        }

        public void SetCurrentPictureIndex(int index)
        {
            for (int i = 0; i < _pictures.Count; i++)
            {
                _pictures[i].SetActiveState(i == index);
            }

            // With 3 pictures, index 0 shows only the right arrow and index 2 only the left; with
            // one picture or none, both arrows stay hidden.
            _arrows[FloorScrollArrowTypes.Left].Status = index > 0;
            _arrows[FloorScrollArrowTypes.Right].Status = index < _pictures.Count - 1;
        }

        public void ShowUIAnimation(bool immediately)
        {
            // Any running fade is killed first, so it cannot overwrite the alpha set here.
            if (immediately)
            {
                if (_currentAnimationTweener != null)
                {
                    _currentAnimationTweener.Kill();
                    _currentAnimationTweener = null;
                }

                _canvasGroup.alpha = 1;
            }
            else
            {
                if (_currentAnimationTweener != null)
                {
                    _currentAnimationTweener.Kill();
                    _currentAnimationTweener = null;
                }

                _currentAnimationTweener = DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 1, .2f)
                    .OnComplete(() => { _currentAnimationTweener = null; });
            }
        }

        public void HideUIAnimation()
        {
            if (_currentAnimationTweener != null)
            {
                _currentAnimationTweener.Kill();
                _currentAnimationTweener = null;
            }

            _currentAnimationTweener = DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 0, 1)
                .OnComplete(() => { _currentAnimationTweener = null; });

            // The alpha read here is still the value from before hiding. A panel caught mid
            // fade-in starts hiding at once, while a fully shown one waits
            // _hideGalleryButtonsDuration seconds and then fades over one second.
            if (_canvasGroup.alpha > 0.99f)
            {
                _currentAnimationTweener.SetDelay(_hideGalleryButtonsDuration);
            }
        }

        public void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            _binder = binder;

            for (int i = 0; i < _pictures.Count; i++)
            {
                _pictures[i].BindInteractiveUIElements(binder, i);
            }
        }
    }
}
