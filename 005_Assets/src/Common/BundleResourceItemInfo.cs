/*
 * Read-only record tying a dynamic resource item to its bundle name and path.
 */
namespace Common
{
    public class BundleResourceItemInfo
    {
        public readonly string Path;
        public readonly string BundleName;
        public readonly IResourceItemDynamic Item;

        public BundleResourceItemInfo(string bundleName, string path, IResourceItemDynamic item)
        {
            Path = path;
            BundleName = bundleName;
            Item = item;
        }

        /// <summary>
        /// Builds a new record with the given path and the source's bundle name and item, leaving
        /// the source unchanged.
        /// </summary>
        public static BundleResourceItemInfo MakeCopyWithNewPath(string path, BundleResourceItemInfo info)
        {
            return new BundleResourceItemInfo(info.BundleName, path, info.Item);
        }
    }
}
