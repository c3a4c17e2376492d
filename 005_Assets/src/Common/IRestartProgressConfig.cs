/*
 * Finds restart chapter data for a block name and command index, or lists all.
 */
namespace Common
{
    public interface IRestartProgressConfig
    {
        RestartChapterData FindDataForBlock(string blockName, int commandIndex);

        RestartChapterData[] GetAllData();
    }
}
