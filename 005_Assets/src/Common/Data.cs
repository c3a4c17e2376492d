/*
 * Serializable holder for a name and a path, both starting as empty strings.
 */
namespace Common
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
        }

        #region public fields

        public string name = string.Empty;
        public string path = string.Empty;

        #endregion
    }
}
