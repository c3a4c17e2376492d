/*
 * Internal severity of one message: Log 0, Warning 1, Error 2.
 */
namespace Assets.SyleLin.Engine.DebugTools
{
    internal enum UMDTlMessageLevel { Log, Warning, Error }
}
