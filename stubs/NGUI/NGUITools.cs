// Stand-in for NGUI's NGUITools (outside library, not rebuilt): only the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    public static void DestroyChildren(Transform transform)
    {
        for (var i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }
}
