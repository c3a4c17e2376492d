/*
 * Event package shape: the identity fields are read-only. Checksum, RepeatNum and Sendtime are
 * settable, with Checksum nullable, and the parameters sit in an object-keyed dictionary.
 */
using System.Collections.Generic;

namespace Assets.SyleLin.Engine.Protocol
{
    public interface IUMDEventPackageMD20
    {
        string AppId { get;}
        string Platform { get; }
        uint? Checksum { get; set;}
        uint EventId { get; }
        uint RepeatNum { get; set; }
        uint SessionId { get; }
        uint UserHash { get; }
        uint DeviceHash { get; }
        int Sendtime { get; set; }
        Dictionary<object, object> EventParams { get; }
    }
}
