/*
 * Plays a chest-opening reward animation: the chest matching a chest type appears, an animator is
 * told how many puzzle pieces came out, and then every puzzle object tweens to a shared target
 * point. StartAnimation must run first, because it loads the sprites and materials into the puzzle
 * images that the coroutine and the per-piece move and hide animations later act on. PuzzleCreated
 * fires as each piece's tween starts, and EndAnimation fires once all have finished. Callers then
 * move or fade individual pieces by index into the same puzzle list.
 */
using Common;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a chest type with the scene object shown for it, as set in the inspector.
/// </summary>
[Serializable]
public class OpenChestWindowData
{
    [SerializeField]
    private Match3Museum.GalleryM3ChestTypes _chestType;

    [SerializeField]
    private GameObject _chest;

    public Match3Museum.GalleryM3ChestTypes ChestType { get { return _chestType; } }
    public GameObject Chest { get { return _chest; } }
}

namespace Match3Museum
{
    public class OpenChestWindow : BaseView, IOpenChestWindow
    {
        [SerializeField]
        private List<OpenChestWindowData> _datas = new List<OpenChestWindowData>();

        [SerializeField]
        private Animator _puzzlesAnimator;

        [SerializeField]
        private RectTransform _tweenTarget;

        [SerializeField]
        private List<GameObject> _puzzles = null;

        public event EventHandler PuzzleCreated;

        public event EventHandler EndAnimation;

        public RectTransform CanvasRectTransform 
        {
            get
            {
                // Looked up from the nearest parent Canvas on every access, so it reflects where
                // the window is parented at that moment.
                return GetComponentInParent<Canvas>().GetComponent<RectTransform>();
            } 
        }

        public void StartAnimation(GalleryM3ChestTypes chestType, List<Sprite> sprites, List<Material> materials)
        {
            // Sprites are applied by index, so the puzzle list and the materials list each need at
            // least as many entries as there are sprites. Extra puzzles keep whatever image they
            // already had.
            for (int i = 0; i < sprites.Count; i++)
            {
                var img = _puzzles[i].GetComponentInChildren<Image>();

                img.sprite = sprites[i];
                img.material = materials[i];
            }

            // Find returns the first entry with a matching chest type, so each type needs an
            // entry, and only the first of any duplicates is used.
            StartCoroutine(Play(_datas.Find(x => x.ChestType == chestType).Chest, sprites.Count));
        }

        private Vector2 Offset(RectTransform rectTransform)
        {
            // Walks down the first-child chain, adding up anchored positions. A parent at (10, 0)
            // whose only child sits at (5, 5) gives (15, 5).
            var result = rectTransform.anchoredPosition;
            if (rectTransform.childCount != 0)
            {
                var child = rectTransform.GetChild(0);
                result += Offset(child.GetComponent<RectTransform>());
            }

            return result;
        }

        private void OnEndAnimation(object sender, EventArgs e)
        {
            EventHandler handler = EndAnimation;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private IEnumerator Play(GameObject chest, int countPuzzles)
        {
            chest.SetActive(true);

            yield return new WaitForSeconds(1f);

            // The chest's GameObject is already active here; the puzzle animator receives the
            // piece count one second after the chest appears.
            _puzzlesAnimator.SetInteger("Count", countPuzzles);

            yield return new WaitForSeconds(3.5f);

            var sequence = DOTween.Sequence();
            // Every puzzle object is tweened, not just countPuzzles of them. Join runs their
            // sequences in parallel, so all PuzzleCreated calls fire together, just before the
            // one-second moves begin.
            foreach (var p in _puzzles)
            {
                var move = p.GetComponent<RectTransform>().DOLocalMove(_tweenTarget.localPosition, 1f);

                var seq = DOTween.Sequence();
                seq.AppendCallback(OnPuzzleCreated);
                seq.Append(move);

                sequence.Join(seq);
            }

            sequence.onComplete += () =>
            {
                OnEndAnimation(this, EventArgs.Empty);

                // The chest's animator is disabled once the pieces arrive, and then its canvas
                // group fades out over half a second.
                chest.GetComponent<Animator>().enabled = false;
                chest.GetComponentInChildren<CanvasGroup>().DOFade(0, 0.5f);
            };
        }
             
        public void AnimationHideFadeWindow()
        {
            GetComponentInChildren<BoxCollider>().GetComponent<Image>().DOFade(0, 0.5f);
        }

        public void AnimationPieceMove(int index, Vector2 position, Vector2 sizeDelta, EventHandler endAnimation)
        {
            var parent = _puzzles[index].GetComponent<RectTransform>();
            var piece = _puzzles[index].GetComponentInChildren<Image>().GetComponent<RectTransform>();

            // Subtracting the accumulated offset of the puzzle and its first children shifts the
            // target, so the piece lands at the given position despite its parents' own anchored
            // offsets.
            position -= Offset(parent);

            var seq = DOTween.Sequence();
            seq.Append(piece.DOLocalMove(position, 0.25f));
            seq.Join(piece.DOSizeDelta(sizeDelta, 0.25f));
            seq.onComplete += () =>
            {
                if (endAnimation != null)
                {
                    endAnimation(this, EventArgs.Empty);
                }
            };       
        }

        public void AnimationPieceHide(int index, EventHandler endAnimation)
        {
            var piece = _puzzles[index].GetComponentInChildren<Image>().GetComponent<RectTransform>();
            // The callback runs only after the half-second fade completes, so a null endAnimation
            // just skips notification.
            piece.GetComponent<Image>().DOFade(0, 0.5f).OnComplete(() =>
            {
                if (endAnimation != null)
                {
                    endAnimation(this, EventArgs.Empty);
                }
            });
        }

        protected virtual void OnPuzzleCreated()
        {
            EventHandler handler = PuzzleCreated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public override void BindInteractiveUIElements(Common.IUIBinder<EventSources> binder, int id = 0)
        {
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
