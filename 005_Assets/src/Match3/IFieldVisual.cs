/*
 * Declares the field's visual side: its Transform, a template material for blick, and clearing and
 * hiding.
 */
using UnityEngine;

namespace Match3
{
    public interface IFieldVisual
    {
        Transform Transform { get; }

        Material GetTemplateMaterialForBlick();

        void Clear();

        void Hide();
    }
}
