using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Opens the level of the active chain.
    /// </summary>
    public class MetaGameStartController : IMetaGameStartController
    {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly ILevelDownloadingManager _levelDownloadingManager;

        public MetaGameStartController(ILevelInfoHolder levelInfoHolder, ILevelDownloadingManager levelDownloadingManager)
        {
            _levelInfoHolder = levelInfoHolder;
            _levelDownloadingManager = levelDownloadingManager;
        }

        public void StartMatch3()
        {
            var chain = _levelInfoHolder.GetCurrentChain();
            chain.ValidateLevelNumber();
            _levelDownloadingManager.LoadLevel(chain.LevelName, chain.LevelChainType);
        }
    }
}
