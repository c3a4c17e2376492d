/*
 * Base for replayable actions: subclasses convert themselves to and from dictionaries, and each
 * overrides only the Accept overload for the manager it drives.
 */
using Match3;
using System.Collections.Generic;
using Assets.scripts.Common;

public abstract class RecordAction : IRecordAction, IDataSerializable
{
    protected RecordAction()
    {
    }

    public abstract void DeSerialize(Dictionary<string, object> dic);
    public abstract Dictionary<string, object> Serialize();
 
    /// <summary>
    /// Empty bodies let every action be passed to each manager type, doing nothing unless
    /// overridden.
    /// </summary>
    public virtual void Accept(ISlotsManager slotsManager)
    {
    }

    public virtual void Accept(ISwapItemsManager swapItemsManager)
    {
    }

    public virtual void Accept(IMatch3LevelManager match3LevelManager)
    {
    }

    public virtual void Accept(IFlowNavigation flow)
    {
    }
}
