namespace Common
{
    /// <summary>
    /// Names a scenario command by its key, so its completion can be stored.
    /// </summary>
    public class CommandDescription
    {
        public CommandDescription(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
