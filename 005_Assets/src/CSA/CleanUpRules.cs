/*
 * Three cleanup rules, each given a list of file paths and returning the subset to delete. Two
 * rules read creation times from disk and rank files newest-first so that recent files survive.
 * One caps the combined size, and the other caps how many files carry a name prefix. The third
 * rule ignores ranking and selects files whose last write is older than a fixed age.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CSA
{
    /// <summary>
    /// Keeps the newest files whose combined size fits within the limit and returns everything
    /// older.
    /// </summary>
    public class MaxSizeCleanUpRule : ICleanUpRule
    {
        long _maxSize;

        public MaxSizeCleanUpRule(long maxSize)
        {
            _maxSize = maxSize;
        }

        public List<string> GetFilesToRemove(List<string> allFiles)
        {
            var sizes = new Dictionary<string, long>();
            var dates = new Dictionary<string, long>();
            foreach (var f in allFiles)
            {
                var fileInfo = new FileInfo(f);
                sizes[f] = fileInfo.Length;
                dates[f] = fileInfo.CreationTimeUtc.Ticks;
            }
            // Newest creation time first, so the loop below spends the size budget on recent
            // files. Files are removed from the head until adding the next size exceeds the limit.
            // With a limit of 100 and sizes 40, 50, 30, 20 (newest first), totals run 40 and 90,
            // then 120 breaks, so the last two are returned. An empty list returns empty.
            var filesToRemove = allFiles.OrderByDescending(f => dates[f]).ToList();

            long totalSize = 0;
            while (filesToRemove.Count > 0)
            {
                totalSize += sizes[filesToRemove[0]];
                if (totalSize > _maxSize)
                {
                    break;
                }
                filesToRemove.RemoveAt(0);
            }
            return filesToRemove;
        }
    }

    /// <summary>
    /// Keeps the newest files whose name starts with the prefix, up to a count, and returns the
    /// older matching ones.
    /// </summary>
    public class MaxFilesCountCleanUpRule : ICleanUpRule
    {
        int _maxCount;
        string _filePrefix;

        public MaxFilesCountCleanUpRule(string filePrefix, int maxCount)
        {
            _filePrefix = filePrefix;
            _maxCount = maxCount;
        }

        public List<string> GetFilesToRemove(List<string> allFiles)
        {
            var sizes = new Dictionary<string, long>();
            var dates = new Dictionary<string, long>();
            foreach (var f in allFiles)
            {
                var fileInfo = new FileInfo(f);
                sizes[f] = fileInfo.Length;
                dates[f] = fileInfo.CreationTimeUtc.Ticks;
            }
            // The prefix is tested on the text after the last '\' or '/', so directory names never
            // match. Files without the prefix are never selected.
            var filesToRemove = allFiles.Where(f => f != null && f.Substring(f.LastIndexOfAny(new char[] { '\\', '/' }) + 1).StartsWith(_filePrefix))
                .OrderByDescending(f => dates[f]).ToList();

            // With a limit of 3 and 5 matching files, the 3 newest are dropped from the head and
            // the 2 oldest are returned. At or below the limit, nothing is returned.
            if (filesToRemove.Count > _maxCount)
            {
               filesToRemove.RemoveRange(0, _maxCount);
            }
            else
            {
                filesToRemove.Clear();
            }
            return filesToRemove;
        }
    }

    /// <summary>
    /// Selects files whose last write is older than a fixed age.
    /// </summary>
    public class FileWriteTimeCleanUpRule : ICleanUpRule
    {
        /// <summary>
        /// Age in DateTime ticks of 100 ns, so one hour is 36,000,000,000.
        /// </summary>
        long _maxTimeDiff;

        public FileWriteTimeCleanUpRule(long maxTimeDiff)
        {
            _maxTimeDiff = maxTimeDiff;
        }

        public List<string> GetFilesToRemove(List<string> allFiles)
        {
            var now = System.DateTime.UtcNow.Ticks;
            var minTime = now - _maxTimeDiff;
            var filesToRemove = new List<string>();
            foreach (var f in allFiles)
            {
                var fileInfo = new FileInfo(f);
                // Uses the last write time rather than the creation time used by the other rules.
                // Files written exactly at the cutoff are kept.
                if (fileInfo.LastWriteTimeUtc.Ticks < minTime)
                {
                    filesToRemove.Add(f);
                }
            }
            return filesToRemove;
        }
    }
}
