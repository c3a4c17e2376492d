/*
 * Contract for item movement: a speed, a start call, a finish call that takes a slot index, and
 * events for move start, each item's completion with MoveData, and completion of all moves.
 */
using System;
using Common;
using UnityEngine;
using DG.Tweening;

namespace Match3
{
    public interface IItemMoveBehaviour
    {
        #region Events

        event EventHandler<EventArgsGeneric<MoveData>> ItemMoveDone;

        event EventHandler AllItemMoveDone;

        event EventHandler ItemStartMove;

        #endregion
        
        #region Methods:Public
        float Speed { get; }                                                        // Скорость лифта в единицу времени

        void MoveStart(IItem item );                                        // Запустить перемещение предметов

        void MoveFinish(IItem item, int indexSlot);                        // Останавить перемещение предметов 
        #endregion
    }
}
