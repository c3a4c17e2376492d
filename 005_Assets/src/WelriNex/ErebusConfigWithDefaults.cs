/*
 * Reads config values without a caller-supplied default: Get passes ErebusConfigUtils' default for
 * the parameter along to the wrapped config.
 */
namespace WelriNex
{
    public class ErebusConfigWithDefaults : IQuavinorConfigWithDefaults
    {
        private IQuavinorConfig _config;

        public ErebusConfigWithDefaults(IQuavinorConfig config)
        {
            _config = config;
        }

        public T Get<T>(QuavinorConfigParam param)
        {
            return _config.Get<T>(param, ErebusConfigUtils.GetDefault<T>(param));
        }
    }
}
