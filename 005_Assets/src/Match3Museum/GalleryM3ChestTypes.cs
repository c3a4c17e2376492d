/*
 * Known chest types with Unknown as zero; Gold gets the implicit value 3 after Bronze (2).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Известные типы сундуков 
    /// </summary>
    public enum GalleryM3ChestTypes
    {
        Unknown = 0, 
        Wood = 1,
        Bronze = 2,
        Gold
    }
}
