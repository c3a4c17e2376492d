/*
 * Lists the two screen orientations; Portrait is 0 and so is the default value.
 */
namespace Assets.IxdeDex.Shared.Common
{
    public enum UCP_DeviceOrientation
    {
        Portrait,
        Landscape
    }
}
