/*
 * Converts positions between the game world, world-space UI, local UI and UI mask spaces. Each
 * method takes and returns a Vector3, and the local conversion accepts an optional parent
 * transform.
 */
namespace Match3Museum
{
    using UnityEngine;

    public interface IPositionConverter
    {
        Vector3 ConvertPositionFromGameToUIWorld(Vector3 pos);
        Vector3 ConvertPositionFromGameToUILocal(Vector3 pos, Transform parent = null);
        Vector3 ConvertPositionFromUIToGame(Vector3 pos);
        Vector3 ConvertWorldUIToLocalUI(Vector3 worldUIpos);
        Vector3 ConvertPositionFromGameToUIMaskWorld(Vector3 pos);
        Vector3 ConvertPositionFromWorldUIToUIMaskWorld(Vector3 point);
    }
}
