/*
 * Reads a typed value for a QuavinorConfigParam, with a caller-given default.
 */
namespace WelriNex
{
    public interface IQuavinorConfig
    {
        T Get<T>(QuavinorConfigParam param, T defaultValue);
    }
}
