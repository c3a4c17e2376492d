using System;

namespace Match3
{
    /// <summary>
    /// Ends a level: a win plays the win sequence (win window, coins into the wallet), any other
    /// result loses the level and closes the match-3 screen; End follows.
    /// </summary>
    public interface IMatch3Finalizer
    {
        event EventHandler End;

        void FinishLevel(GameResultType result);

        void ShowAllObjectivesDone();

        void HidePanel();

        void BeforeShowWinWindow();

        void ShowWinWindow();

        void ShowWinCoinsForLevelCommand();

        void AddCoinsReward(int additionalCoins);
    }
}
