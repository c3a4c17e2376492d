/*
 * Finishes a command only once the field's items have stopped moving. If the field reports no
 * movement in its last state, the command completes at once. Otherwise it waits on the field's
 * move-finished event and completes when that event fires.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public class WaitAllItemsDropCommand : Command
    {
       private readonly IMatch3Finalizer _finalizer;
       private readonly ICoroutine _coroutine;
       private readonly IAnimationsHashes<TypeOfWindowsAnimations> _animationsHolder;
       private readonly IFieldManager _fieldManager;

       public WaitAllItemsDropCommand(IMatch3Finalizer finalizer, 
           ICoroutine coroutine,
           IAnimationsHashes<TypeOfWindowsAnimations> animationsHolder,
           IFieldManager fieldManager)
       {
           _finalizer = finalizer;
           _coroutine = coroutine;
           _animationsHolder = animationsHolder;
           _fieldManager = fieldManager;
       }

       private void OnItemsMoveFinished(object sender, System.EventArgs e)
       {
           // Unsubscribing before OnDone means a later move-finished event cannot complete this
           // command a second time.
           _fieldManager.ItemsMoveFinished -= OnItemsMoveFinished;
           OnDone();
       }

       public override void Do()
       {
           if (!_fieldManager.LastMovedState)
           {
               OnDone();
               return;
           }

           // The handler completes the command later, so Do returns without finishing here.
           _fieldManager.ItemsMoveFinished += OnItemsMoveFinished;
       }
    }
}
