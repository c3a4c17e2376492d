/*
 * Switches the game to a Match-3 level through the loader. Execute stores the boost choices and
 * the retry flag, fades out the music and queues three loader steps: wait one frame, build the
 * boost pack and open the Match-3 window, then wait for the game visual state. After that it
 * starts the loader in Match3 mode. WaitFramesCommand finishes after yielding a given number of
 * frames in a coroutine.
 */
using System;
using System.Collections.Generic;
using Common;
using Zenject;

namespace Match3Museum
{
    public class OpenMatch3: IOpenMatch3
    {
        private readonly ILoaderManager _loaderManager;
        private readonly ICoroutine _coroutine;
        private readonly IPoolManager _poolManager;
        private readonly Match3.IBoostCountsConfig _boostsCountConfig;
        private readonly Match3.IMatch3LevelManager _match3LevelManager;
        private readonly IUIManager _uiManager;
        private readonly Assets.scripts._ipml.Audio.Music.IMusicController _musicController;

        private bool _isSelectedBomb;
        private bool _isSelectedLightning;
        private bool _isSelectedBombLightning;
        private bool _isRetryMode;

        public OpenMatch3(ILoaderManager loaderManager, ICoroutine coroutine, IPoolManager poolManager, Match3.IBoostCountsConfig boostsCountConfig,
            Match3.IMatch3LevelManager match3LevelManager,
            IUIManager uiManager, Assets.scripts._ipml.Audio.Music.IMusicController musicController)
        {
            _loaderManager = loaderManager;
            _coroutine = coroutine;
            _poolManager = poolManager;
            _boostsCountConfig = boostsCountConfig;
            _match3LevelManager = match3LevelManager;
            _uiManager = uiManager;
            _musicController = musicController;
        }

        public void Execute(bool isSelectedBomb, bool isSelectedLightning, bool isSelectedBombLightning, bool isRetryMode)
        {
            // The flags are kept in fields because InitM3 runs later, when the loader reaches that
            // step.
            _isSelectedBomb = isSelectedBomb;
            _isSelectedLightning = isSelectedLightning;
            _isSelectedBombLightning = isSelectedBombLightning;
            _isRetryMode = isRetryMode;

            _musicController.FadeOut();

            DebugTimers.Start("to_m3");
            _loaderManager.AddCommand(new WaitFramesCommand(_coroutine, 1));
            // InitM3 receives a callback and calls it at its end, after the window request.
            _loaderManager.AddCommand(new Common.CommandCallMethod("init_m3", InitM3));
            _loaderManager.AddCommand(_poolManager.Create<WaitForGameVisualStateCommand>());
            _loaderManager.StartLoader(LoaderMode.Match3);
        }

        private void InitM3(Action callback)
        {
            // Each selected boost is set in the pack with the count from the boost config;
            // unselected boosts are not added.
            var pack = new CurrencyPack();
            if (_isSelectedBomb)
            {
                pack.ResetItem(new CurrencyItem(CurrencyItemType.Bombs, _boostsCountConfig.GetCount(CurrencyItemType.Bombs)));
            }
            if (_isSelectedLightning)
            {
                pack.ResetItem(new CurrencyItem(CurrencyItemType.Lightnings, _boostsCountConfig.GetCount(CurrencyItemType.Lightnings)));
            }
            if (_isSelectedBombLightning)
            {
                pack.ResetItem(new CurrencyItem(CurrencyItemType.BombsAndLightnings, _boostsCountConfig.GetCount(CurrencyItemType.BombsAndLightnings)));
            }
            _match3LevelManager.SetBoosts(pack);

            _uiManager.CreateWindow(LogicAtomWindow.MATCH3_WINDOW, new Dictionary<TypeOfParam, object> { { TypeOfParam.Reason, _isRetryMode ? "restart" : "map" } });
            callback();
        }
    }

    public class WaitFramesCommand: Command
    {
        private int _framesCount;
        private readonly ICoroutine _coroutine;

        /// <summary>
        /// Zenject uses this constructor when it builds the command, and here the command is also
        /// created directly with new.
        /// </summary>
        [Inject]
        public WaitFramesCommand(ICoroutine coroutine, int framesCount)
        {
            _coroutine = coroutine;
            _framesCount = framesCount;
        }

        public override void Do()
        {
            _coroutine.StartCoroutine(Wait());
        }

        /// <summary>
        /// Each yield return null waits one frame, so a count of 1 finishes on the next frame, and
        /// a count of 0 or less reaches OnDone without yielding.
        /// </summary>
        private System.Collections.IEnumerator Wait()
        {
            for (var i = 0; i < _framesCount; i++)
            {
                yield return null;
            }
            OnDone();
        }
    }
}
