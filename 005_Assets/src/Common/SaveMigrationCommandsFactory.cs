/*
 * Creates the save migration command for a given SaveMigrationCommandType by asking the pool
 * manager for an instance of the matching concrete class.
 */
using Assets.scripts._ipml.Web.Profile;
using UnityEngine;

namespace Common
{
	public class SaveMigrationCommandsFactory : ISaveMigrationCommandsFactory
	{
		private readonly IPoolManager _poolManager;

		public SaveMigrationCommandsFactory(IPoolManager poolManager)
		{
			_poolManager = poolManager;
		}

		/// <summary>
		/// Each of the fifteen handled types maps to exactly one command class. Adding a new
		/// migration type needs both an enum member and a case here, or it falls through to the
		/// default branch.
		/// </summary>
		public ISaveMigrationCommand Create(SaveMigrationCommandType type)
		{
			switch (type)
			{
				case SaveMigrationCommandType.InteractivesMigration:
					return _poolManager.Create<InteractivesMigrationCommand>();
				case SaveMigrationCommandType.ObjectivesMigration:
					return _poolManager.Create<ObjectivesSaveMigrationCommand>();
				case SaveMigrationCommandType.ServerMigration:
					return _poolManager.Create<ServerSaveMigrationCommand>();
				case SaveMigrationCommandType.PlayerWalletMigration:
					return _poolManager.Create<PlayerWalletMigrationCommand>();
				case SaveMigrationCommandType.LosingStreakMigration:
					return _poolManager.Create<LosingStreakMigrationCommand>();
				case SaveMigrationCommandType.DontGiveUpMigration:
					return _poolManager.Create<DontGiveUpMigrationCommand>();
				case SaveMigrationCommandType.TutorialsMigration:
					return _poolManager.Create<TutorialsMigrationCommand>();
				case SaveMigrationCommandType.DinoTutorialMigration:
					return _poolManager.Create<DinoTutorialMigrationCommand>();
				case SaveMigrationCommandType.OffersMigrationCommand:
					return _poolManager.Create<OffersMigrationCommand>();
				case SaveMigrationCommandType.RestorationCelebrations:
					// RestorationCelebrations and RestorationCelebrationsEndingMigration are
					// separate steps. The first renames saved flowchart blocks; the second fixes
					// the visibility and levels of interactive objects.
					return _poolManager.Create<RestorationCelebrationsMigrationCommand>();
				case SaveMigrationCommandType.StoryTutorialMigration:
					return _poolManager.Create<StoryTutorialsMigrationCommand>();
				case SaveMigrationCommandType.CelebrationsRefactoring_RemoveUnusedFlowchartVariables:
					return _poolManager.Create<RemoveUnusedFlowchartVariablesMigrationCommand>();
				case SaveMigrationCommandType.CelebrationsRefactoring_PoseidonRestoration:
					return _poolManager.Create<MigratePoseidonMigrationCommand>();
				case SaveMigrationCommandType.CelebrationsRefactoring_CelebrationStatesMigration:
					return _poolManager.Create<CelebrationStatesMigrationCommand>();
				case SaveMigrationCommandType.RestorationCelebrationsEndingMigration:
					return _poolManager.Create<RestorationCelebrationsEndingMigrationCommand>();
				// An unhandled type is logged and yields null instead of throwing, so callers must
				// check the result before subscribing to Done or calling Do.
				default:
					Debug.LogError("Unknown save migration type: " + type);
					return null;
			}
		}
	}
}
