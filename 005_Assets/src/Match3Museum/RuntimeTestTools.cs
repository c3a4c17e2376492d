/*
 * Stores the save manager and game initializator passed to its constructor in read-only fields,
 * with no further members using them here.
 */
using UnityEngine;

namespace Match3Museum
{
    public class RuntimeTestTools : IRuntimeTestTools
    {
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        public RuntimeTestTools(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
        }
    }
}
