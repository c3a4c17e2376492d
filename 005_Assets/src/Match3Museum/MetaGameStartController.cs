using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Opens the level of the active chain through OpenMatch3 (the match-3 window and the chosen
    /// boosts; nothing in the game chooses one before the level yet).
    /// </summary>
    public class MetaGameStartController : IMetaGameStartController
    {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly IOpenMatch3 _openMatch3;

        public MetaGameStartController(ILevelInfoHolder levelInfoHolder, ILevelDownloadingManager levelDownloadingManager, IOpenMatch3 openMatch3)
        {
            _openMatch3 = openMatch3;
            _levelInfoHolder = levelInfoHolder;
            _levelDownloadingManager = levelDownloadingManager;
        }

        public void StartMatch3()
        {
            _openMatch3.Execute(false, false, false, false);
            var chain = _levelInfoHolder.GetCurrentChain();
            chain.ValidateLevelNumber();
            _levelDownloadingManager.LoadLevel(chain.LevelName);
        }
    }
}
