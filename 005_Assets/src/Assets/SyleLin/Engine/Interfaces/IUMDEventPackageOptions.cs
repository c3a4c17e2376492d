/*
 * Identity inputs for a package; the session, user, device and event ids are unsigned 32-bit
 * values.
 */
namespace Assets.SyleLin.Engine.Interfaces
{
    public interface IUMDEventPackageOptions
    {
        string AppId { get; }
        string Platform { get; }
        uint SessionId { get; }
        uint UserHash { get; }
        uint DeviceHash { get; }
        uint EventId { get; }
    }
}
