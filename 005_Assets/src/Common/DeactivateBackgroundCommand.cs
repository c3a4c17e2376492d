/*
 * Removes from the celebration backgrounds holder each background the config lists under a tag,
 * then calls OnDone. It is the inverse of ActivateBackgroundCommand and uses the same config
 * lookup.
 */
using Common.M3Backgrounds;
using Assets.scripts.Common.M3Backgrounds;
using Match3;

namespace Common
{
	public class DeactivateBackgroundCommand : Command
	{
		private readonly ICelebrationBackgroundsHolder _celebrationBackgroundsHolder;
		private readonly IM3BackgroundsConfig _m3BackgroundsConfig;
		private readonly Tag _tag;

		public DeactivateBackgroundCommand(ICelebrationBackgroundsHolder celebrationBackgroundsHolder,
			IM3BackgroundsConfig m3BackgroundsConfig, Tag tag)
		{
			_celebrationBackgroundsHolder = celebrationBackgroundsHolder;
			_m3BackgroundsConfig = m3BackgroundsConfig;
			_tag = tag;
		}

		public override void Do()
		{
			// The set is looked up again here rather than remembered from activation, and an empty
			// result removes nothing.
			foreach (var background in _m3BackgroundsConfig.GetBackgroundsByTag(_tag))
			{
				_celebrationBackgroundsHolder.RemoveBackground(background);
			}

			OnDone();
		}
	}
}
