/*
 * Adds to the celebration backgrounds holder every background the config lists under one tag, then
 * calls OnDone. DeactivateBackgroundCommand mirrors this with removals over the same lookup.
 */
using Common.M3Backgrounds;
using Assets.scripts.Common.M3Backgrounds;
using Match3;

namespace Common
{
	public class ActivateBackgroundCommand : Command
	{
		private readonly ICelebrationBackgroundsHolder _celebrationBackgroundsHolder;
		private readonly IM3BackgroundsConfig _m3BackgroundsConfig;
		private readonly Tag _tag;

		public ActivateBackgroundCommand(ICelebrationBackgroundsHolder celebrationBackgroundsHolder,
			IM3BackgroundsConfig m3BackgroundsConfig, Tag tag)
		{
			_celebrationBackgroundsHolder = celebrationBackgroundsHolder;
			_m3BackgroundsConfig = m3BackgroundsConfig;
			_tag = tag;
		}

		public override void Do()
		{
			// An empty result adds nothing, and OnDone still runs.
			foreach (var background in _m3BackgroundsConfig.GetBackgroundsByTag(_tag))
			{
				_celebrationBackgroundsHolder.AddBackground(background);
			}

			OnDone();
		}
	}
}
