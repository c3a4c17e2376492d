/*
 * Names configuration parameters; IsSandbox is its one member.
 */
namespace WelriNex
{
    public enum QuavinorConfigParam
    {
        IsSandbox
    }
}
