namespace Match3Museum
{
    /// <summary>
    /// A story block the flowchart was running when the game was saved, and the index of the
    /// command it was on.
    /// </summary>
    public class ExecutingBlockInfo
    {
        public ExecutingBlockInfo(string blockName, int indexCurrentCommand)
        {
            BlockName = blockName;
            IndexCurrentCommand = indexCurrentCommand;
        }

        public string BlockName { get; private set; }

        public int IndexCurrentCommand { get; private set; }
    }
}
