using Common;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Opens the level of the active chain through OpenMatch3 (no boosts are chosen before a
    /// level); the level loads once the loader has set the boosts and opened the puzzle window.
    /// </summary>
    public class MetaGameStartController : IMetaGameStartController
    {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly IOpenMatch3 _openMatch3;
        private readonly ILoaderManager _loaderManager;

        public MetaGameStartController(ILevelInfoHolder levelInfoHolder, ILevelDownloadingManager levelDownloadingManager, IOpenMatch3 openMatch3, ILoaderManager loaderManager)
        {
            _levelInfoHolder = levelInfoHolder;
            _levelDownloadingManager = levelDownloadingManager;
            _openMatch3 = openMatch3;
            _loaderManager = loaderManager;
        }

        public void StartMatch3()
        {
            var chain = _levelInfoHolder.GetCurrentChain();
            chain.ValidateLevelNumber();
            _openMatch3.Execute(false, false, false, false);
            _loaderManager.AddCommand(new CommandCallMethod("load_level", callback =>
            {
                _levelDownloadingManager.LoadLevel(chain.LevelName, chain.LevelChainType);
                callback();
            }));
        }
    }
}
