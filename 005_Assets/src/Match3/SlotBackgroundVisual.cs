/*
 * Turns one slot's background flags into which of thirteen sprite pieces are shown: a fill, four
 * edges, four outer corners and four inner corners. Each call sets every piece active or inactive
 * from the current data alone, so nothing from an earlier call carries over.
 */
using UnityEngine;

namespace Match3 {
    public class SlotBackgroundVisual : MonoBehaviour {
        [SerializeField] private SpriteRenderer _mainBackground;
        [SerializeField] private SpriteRenderer _left;
        [SerializeField] private SpriteRenderer _right;
        [SerializeField] private SpriteRenderer _bottom;
        [SerializeField] private SpriteRenderer _top;
        [SerializeField] private SpriteRenderer _leftBottom;
        [SerializeField] private SpriteRenderer _leftTop;
        [SerializeField] private SpriteRenderer _rightBottom;
        [SerializeField] private SpriteRenderer _rightTop;
        [SerializeField] private SpriteRenderer _leftBottomInner;
        [SerializeField] private SpriteRenderer _leftTopInner;
        [SerializeField] private SpriteRenderer _rightBottomInner;
        [SerializeField] private SpriteRenderer _rightTopInner;

        public void SetBackgroundState(SlotLayoutData data) {
            // The fill follows BackgroundState alone, and every edge and outer corner below also
            // requires it to be true.
            _mainBackground.gameObject.SetActive(data.BackgroundState);
            // An edge shows only where its side flag is false; with BackgroundState true and
            // LeftBackgroundState false, _left is turned on.
            _left.gameObject.SetActive(!data.LeftBackgroundState && data.BackgroundState);
            _right.gameObject.SetActive(!data.RightBackgroundState && data.BackgroundState);
            _bottom.gameObject.SetActive(!data.BottomBackgroundState && data.BackgroundState);
            _top.gameObject.SetActive(!data.TopBackgroundState && data.BackgroundState);

            // Outer corners need both side flags and the diagonal flag all false; with Left,
            // Bottom and LeftBottom false and BackgroundState true, _left, _bottom and _leftBottom
            // all show together.
            _leftBottom.gameObject.SetActive(!data.LeftBackgroundState && !data.BottomBackgroundState && !data.LeftBottomBackgroundState && data.BackgroundState);
            _leftTop.gameObject.SetActive(!data.LeftBackgroundState && !data.TopBackgroundState && !data.LeftTopBackgroundState && data.BackgroundState);
            _rightBottom.gameObject.SetActive(!data.RightBackgroundState && !data.RightBottomBackgroundState && !data.BottomBackgroundState && data.BackgroundState);
            _rightTop.gameObject.SetActive(!data.RightBackgroundState && !data.RightTopBackgroundState && !data.TopBackgroundState && data.BackgroundState);

            // Inner corners show where both side flags are true but the diagonal flag is false,
            // filling the notch between them; unlike the pieces above, these lines do not read
            // BackgroundState.
            _leftBottomInner.gameObject.SetActive(data.LeftBackgroundState && data.BottomBackgroundState && !data.LeftBottomBackgroundState);
            _leftTopInner.gameObject.SetActive(data.LeftBackgroundState && data.TopBackgroundState && !data.LeftTopBackgroundState);
            _rightBottomInner.gameObject.SetActive(data.RightBackgroundState && !data.RightBottomBackgroundState && data.BottomBackgroundState);
            _rightTopInner.gameObject.SetActive(data.RightBackgroundState && !data.RightTopBackgroundState && data.TopBackgroundState);
        }
    }
}
