/*
 * On Awake, computes where this object's sprite sits inside its texture as 0–1 fractions and
 * writes them to the material's _RectOnAtlas vector.
 */
using UnityEngine;


public class SpriteRectOnAtlas : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        var rectOnAtlas = getRectOnAtlas(_spriteRenderer.sprite);
        _spriteRenderer.material.SetVector("_RectOnAtlas",
            new Vector4(rectOnAtlas.x, rectOnAtlas.y, rectOnAtlas.width, rectOnAtlas.height));
    }

    /// <summary>
    /// Offsets come from textureRect and sizes from sprite.rect, each divided by the texture size;
    /// e.g. x 256 in a 1024-wide texture gives 0.25.
    /// </summary>
    Rect getRectOnAtlas(Sprite sprite)
    {
        Rect rectOnAtlas = sprite.rect;
     
        var textureRect = sprite.textureRect;
        rectOnAtlas.x = textureRect.x / sprite.texture.width;
        rectOnAtlas.width /= sprite.texture.width;
        rectOnAtlas.y = sprite.textureRect.y / sprite.texture.height;
        rectOnAtlas.height /= sprite.texture.height;
     
        return rectOnAtlas;
    }
}
