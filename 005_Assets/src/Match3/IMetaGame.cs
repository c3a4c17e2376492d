/*
 * Declares a game phase that announces its start, and its finish with a result and a flag.
 */
using System;
using Common;

namespace Match3
{
    public interface IMetaGame<TResult>
    {
        event EventHandler MetaGameStarted;
        event EventHandler<EventArgsGeneric<TResult, bool>> BeforeMetaGameFinished;
    }
}
