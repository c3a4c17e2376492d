namespace Common
{
    public interface IPathStrategy
    {
        /// <summary>
        /// Heuristic for two point
        /// </summary>
        /// <param name="inStart_X">First point X</param>
        /// <param name="inStart_Y">First point Y</param>
        /// <param name="inEnd_X">Second point X</param>
        /// <param name="inEnd_Y">Second point Y</param>
        /// <returns>Closeness of points</returns>
        double Heuristic(int inStart_X, int inStart_Y, int inEnd_X, int inEnd_Y);

        /// <summary>
        /// Use randomization when looking for the shortest path
        /// </summary>
        bool Randomize { get; set; }

        /// <summary>
        /// Don't stop earlier when find path as close as possible
        /// </summary>
        bool AlwaysFindPath { get; }

        /// <summary>
        /// The element type is chosen by the caller; only reference types are allowed.
        /// </summary>
        T[] GetNodesArray<T>() where T : class;

        /// <summary>
        /// Writes into the caller's inNeighbors array instead of returning a new one, so that array
        /// must be long enough for every neighbour the strategy can yield.
        /// </summary>
        void FillNeigbors<T>(int x,
            int y,
            int Width,
            int Height,
            T[] searchSpace,
            T[] inNeighbors) where T : class;
    }
}
