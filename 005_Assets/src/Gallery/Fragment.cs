/*
 * Keeps one gallery fragment's state and pushes it to its Unity object: a position, a UV range and
 * a sprite mask with a boolean type flag for each of four sides. Setting masks, flags or UVs only
 * stores values. UpdateView must be called afterwards to copy them into the renderer's
 * MaterialPropertyBlock as shader properties. Every member that touches GameObject does nothing,
 * or returns zero, while no GameObject is assigned.
 */
using UnityEngine;

namespace Gallery
{
    public class Fragment : IFragment
    {
        /// <summary>
        /// Indexed by the Side value cast to int; UpdateView reads slot 0 as left, 1 as top, 2 as
        /// right and 3 as bottom, and a Side outside 0..3 throws IndexOutOfRangeException.
        /// </summary>
        private readonly Sprite[] _masks = new Sprite[4];
        private readonly bool[]   _masksTypes = new bool[4];

        public Fragment()
        {

        }

        public Vector2 Position {
            // Only x and y of localPosition are returned, so any z offset is dropped.
            get
            {
                if (GameObject != null) {
                    return GameObject.transform.localPosition;
                }

                return Vector2.zero;
            }

            set
            {
                if (GameObject != null) {
                    // The implicit Vector2-to-Vector3 conversion sets local z to 0.
                    GameObject.transform.localPosition = value;
                }
            }
        }

        public GameObject GameObject {
            get;
            set;
        }

        public Vector4 MaxMinUVs {
            get;
            set;
        }

        public void UpdateView()
        {
            if (GameObject == null) {
                return;
            }

            Renderer renderer = GameObject.GetComponent<Renderer>();

            if (renderer == null) {
                return;
            }

            MaterialPropertyBlock mpb = new MaterialPropertyBlock();

            // Reading the current block first keeps properties set elsewhere on this renderer,
            // which a fresh block would wipe out.
            renderer.GetPropertyBlock(mpb);

            mpb.SetVector("_MinMaxUVs", MaxMinUVs);

            // A null mask skips both properties, so that side keeps whatever texture and type the
            // block already held.
            if (_masks[0] != null) {
                mpb.SetTexture("_MaskLeft", _masks[0].texture);
                // The shader gets the flag as a float: true becomes 1 and false becomes 0.
                mpb.SetFloat("_MaskLeftType", _masksTypes[0] ? 1f : 0f);
            } 

            if (_masks[1] != null) {
                mpb.SetTexture("_MaskTop", _masks[1].texture);
                mpb.SetFloat("_MaskTopType", _masksTypes[1] ? 1f : 0f);
            }

            if (_masks[2] != null) {
                mpb.SetTexture("_MaskRight", _masks[2].texture);
                mpb.SetFloat("_MaskRightType", _masksTypes[2] ? 1f : 0f);
            }

            if (_masks[3] != null) {
                mpb.SetTexture("_MaskBottom", _masks[3].texture);
                mpb.SetFloat("_MaskBottomType", _masksTypes[3] ? 1f : 0f);
            }

            renderer.SetPropertyBlock(mpb);
        }

        public void SetMask(Side side, Sprite mask)
        {
            _masks[(int)side] = mask;
        }

        public Sprite GetMask(Side side)
        {
            return _masks[(int)side];
        }

        public void SetMaskType(Side side, bool type)
        {
            _masksTypes[(int)side] = type;
        }

        public bool GetMaskType(Side side)
        {
            return _masksTypes[(int)side];
        }

        public void Hide()
        {
            if (GameObject != null) {
                GameObject.SetActive(false);
            }
        }

        public void Show()
        {
            if (GameObject != null) {
                GameObject.SetActive(true);
            }
        }
    }
}
