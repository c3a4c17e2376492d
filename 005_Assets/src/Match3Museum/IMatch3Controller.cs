/*
 * Contract to create a chest, activate one of a given type, and query whether activation is
 * running.
 */
namespace Match3Museum
{
	using Common;
	using UnityEngine;

    public interface IMatch3Controller
    {
        void CreateChest();

        void ActivateChest(GalleryM3ChestTypes m3ChestType);

        bool IsChestActivationInProgress();
    }
}
