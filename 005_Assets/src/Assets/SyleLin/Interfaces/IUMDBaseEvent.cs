/*
 * Minimal event contract: it only reports its UMDDefaultEventTypes value.
 */
using Assets.SyleLin.Const;

namespace Assets.SyleLin.Interfaces
{
    public interface IUMDBaseEvent
    {
        UMDDefaultEventTypes EventType { get; }
    }
}
