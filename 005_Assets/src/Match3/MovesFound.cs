/*
 * Result of a move search: a found flag plus optional hint data, both read-only from outside.
 */
namespace Match3
{
    public class MovesFound
    {
        public MovesFound(bool result)
        {
            Result = result;
        }

        /// <summary>
        /// DataHelp is left null when the one-argument constructor is used.
        /// </summary>
        public MovesFound(bool result, DataHelp dataHelp) : this(result)
        {
            DataHelp = dataHelp;
        }

        public bool Result { get; private set; }

        public DataHelp DataHelp { get; private set; }
    }
}
