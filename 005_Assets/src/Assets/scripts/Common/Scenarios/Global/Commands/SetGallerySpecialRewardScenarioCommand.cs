/*
 * Sets the gallery chest mechanics' special reward to the given chest types and finishes in the
 * same call, so the scenario moves on without waiting for anything.
 */
using Assets.scripts.Common.Gallery.M3;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
	public class SetGallerySpecialRewardScenarioCommand : AbstractBaseScenarioCommand
	{
		private readonly IGalleryM3ChestMechanics _galleryM3Mechanics;
		private readonly GalleryM3ChestTypes _chestTypes;
		public SetGallerySpecialRewardScenarioCommand(IGalleryM3ChestMechanics galleryM3Mechanics, GalleryM3ChestTypes chestTypes)
		{
			_galleryM3Mechanics = galleryM3Mechanics;
			_chestTypes = chestTypes;
		}

		public override void Execute()
		{
			_galleryM3Mechanics.SetSpecialReward(_chestTypes);
			Finish();
		}
	}
}
