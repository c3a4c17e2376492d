/*
 * Runs the level-win coin step synchronously. It asks the finalizer to show the win-coins display,
 * adds a zero coin reward, logs, and completes within the same call.
 */
using UnityEngine;

namespace Match3
{
    public class WinCoinsForLevelCommand : Common.Command
    {
       private int _initial;
       private readonly IMatch3Finalizer _finalizer;

       public WinCoinsForLevelCommand(IMatch3Finalizer finalizer, int initial)
       {
           _finalizer = finalizer;
           _initial = initial;

        }

       public override void Do()
       {
           _finalizer.ShowWinCoinsForLevelCommand();
           _finalizer.AddCoinsReward(0);

           Debug.Log("WinCoinsForLevel done ");
           // Completion is signalled inside Do itself, with nothing awaited.
           OnDone();
       }
    }
}
