/*
 * Reads a typed value for a QuavinorConfigParam, with no caller default.
 */
namespace WelriNex
{
    public interface IQuavinorConfigWithDefaults
    {
        T Get<T>(QuavinorConfigParam param);
    }
}
