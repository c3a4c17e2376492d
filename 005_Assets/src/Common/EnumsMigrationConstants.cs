/*
 * Names every save-data migration command, the key ISaveMigrationCommandsFactory.Create builds a
 * command from, and whether a migration is server or local, the kind that
 * ISaveMigrationSystem.Migrate takes.
 */
namespace Common
{
    public enum SaveMigrationCommandType
    {
        /// <summary>
        /// Zero value, so it is the default of an unset field.
        /// </summary>
        Unknown,
        ServerMigration,
        ObjectivesMigration,
        PlayerWalletMigration,
        LosingStreakMigration,
        DontGiveUpMigration,
        TutorialsMigration,
        DinoTutorialMigration,
        OffersMigrationCommand,
        RestorationCelebrations,
        StoryTutorialMigration,
        InteractivesMigration,
        CelebrationsRefactoring_RemoveUnusedFlowchartVariables,
        CelebrationsRefactoring_PoseidonRestoration,
        CelebrationsRefactoring_CelebrationStatesMigration,
        RestorationCelebrationsEndingMigration
    }

    public enum SaveMigrationType
    {
        Unknown,
        Server,
        Local
    }
}
