/*
 * A named replay text whose name and content are set once in the constructor and read-only
 * afterwards.
 */
namespace CSA
{
    public class Replay
    {
        public string Name { get; private set; }
        public string ReplayContent { get; private set; }
        public Replay(string name, string replayContent)
        {
            Name = name;
            ReplayContent = replayContent;
        }
    }
}
