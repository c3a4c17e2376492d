/*
 * Builds the migration command for a SaveMigrationCommandType.
 */
namespace Common
{
    public interface ISaveMigrationCommandsFactory
    {
        ISaveMigrationCommand Create(SaveMigrationCommandType type);
    }
}
