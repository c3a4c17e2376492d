/*
 * Holds a fixed key and clip-name array for one background music entry and returns them through
 * the base class's overridden properties.
 */
namespace Common
{
    public class BackgroundMusicInfo : BaseBackgroundMusicInfo
    {
        private int _index;
        private string _key;
        private string[] _clipNames;

        public BackgroundMusicInfo(string key, string[] clipNames)
        {
            _key = key;
            _clipNames = clipNames;
        }

        public override string Key
        {
            get { return _key; }
        }

        public override  string[] ClipNames
        {
            get { return _clipNames; }
        }
    }
}
