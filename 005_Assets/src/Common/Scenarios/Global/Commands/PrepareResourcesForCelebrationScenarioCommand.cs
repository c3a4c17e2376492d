/*
 * A scenario step that loads the resources a celebration needs and finishes only after that
 * loading is done.
 */
namespace Common.Scenarios.Global.Commands
{
	using System;
	using Assets.External.Match3.scripts._api.Celebrations;
	using Assets.scripts.Common.Scenarios.Global;

	public class PrepareResourcesForCelebrationScenarioCommand : AbstractBaseScenarioCommand
	{
		private readonly ILoaderManager _loaderManager;
		private readonly IPoolManager _poolManager;
		private readonly ILoadResourceContextManager _loadResourceContextManager;
		private readonly ICelebration _celebration;

		public PrepareResourcesForCelebrationScenarioCommand(ILoaderManager loaderManager,
			IPoolManager poolManager,
			ILoadResourceContextManager loadResourceContextManager,
			ICelebration celebration)
		{
			_loaderManager = loaderManager;
			_poolManager = poolManager;
			_loadResourceContextManager = loadResourceContextManager;
			_celebration = celebration;
		}

		public override void Execute()
		{
			// With nothing to load, the step finishes at once and PrepareResources is never
			// called.
			if (!_loadResourceContextManager.HasCollectionsToLoad())
			{
				Finish();
				return;
			}

			_celebration.PrepareResources();
			// Queued in this order: unload unused resources, then load the matching collections.
			_loaderManager.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());
			_loaderManager.AddCommand(_poolManager.Create<LoadAppropriateCollectionsCommand>());

			// Subscribed before StartLoader, so a completion raised during that call is still
			// handled.
			_loaderManager.LoaderDone += new EventHandler(HandleLoaderEnd);
			_loaderManager.StartLoader(LoaderMode.Narrative);
		}

		private void HandleLoaderEnd(object sender, EventArgs e)
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// subscription and Finish runs once.
			_loaderManager.LoaderDone -= new EventHandler(HandleLoaderEnd);

			Finish();
		}
	}
}
