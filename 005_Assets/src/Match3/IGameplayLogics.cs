/*
 * Declares enums for the match-three gameplay logic: item behaviour kinds, worker kinds,
 * transaction kinds and item mechanic behaviours, each reserving zero for an undefined or unknown
 * member.
 */
using UnityEngine;
using Common;

namespace Match3
{
    public enum ItemBehaviourType
    {
        undefined = 0,
        trash = 1,
        bomb = 2,
        lightning = 3
    }
    
    /// <summary>
    /// Worker kinds carry explicit values from 1 to 11 with no gaps.
    /// </summary>
    public enum WorkersTypes
    {
        Undefined = 0,
        BombWorker = 1,
        CollectItemWorker = 2,
        ShufflingWorker = 3,
        PlayVisualizationWorker = 4,
        DecrementTurnWorker = 5,
        SwapItemWorker = 6,
        RemoveItemWorker = 7,
        FinishLevelWorker = 8,
        CheckOutOfTurnsWorker = 9,
        GetTreasuryWorker = 10,
        PikeWorker = 11
    }
    
    public enum M3TransactionTypes
    {
        Unknown = 0,
        FieldMoved = 1
    }
    
    public enum ItemMechanicBehaviour
    {
        Undefined = 0,
        SendSpark = 1
    }
}
