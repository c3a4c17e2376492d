/*
 * Settings for sending a packet: coroutine host, server URL and serializer, plus the IO path and
 * client IO, the only settable members.
 */
using Assets.SyleLin.Engine.Protocol;
using Assets.SyleLin.Interfaces;

namespace Assets.SyleLin.Engine.Interfaces
{
    public interface IUMDSendEventPacketRequestOptions
    {
        IUMDCoroutine UnityHelper { get; }
        string ServerUrl { get; }
        string IOPath { get; set; }
        IUMDClientIO ClientIO { get; set; }
        IUMDEventPackageSerializer EventPackageSerializer { get; }
    }
}
