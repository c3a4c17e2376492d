namespace WelriNex
{
    public class ErebusConfigWithDefaults : IErebusConfigWithDefaults
    {
        private IErebusConfig _config;

        public ErebusConfigWithDefaults(IErebusConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// The per-parameter default from ErebusConfigUtils is used when the config has no value.
        /// </summary>
        public T Get<T>(ErebusConfigParam param)
        {
            return _config.Get<T>(param, ErebusConfigUtils.GetDefault<T>(param));
        }
    }
}
