/*
 * Size and count limits and file-name constants for bug-report packs, with higher size limits for
 * test mode.
 */
namespace CSA {
	public static class CsaConst {
		public const string META_FILE_NAME = "m";
		public const string LOG_FILE_NAME_PREFIX = "l";
		public const string REPLAY_FILE_NAME_PREFIX = "r";
		public const string REPLAY_FILE_EXTENSION = ".rpl";

        /// <summary>
        /// 15 * 1048576 = 15,728,640 bytes. The product is computed as an int and then widened to
        /// long, and it fits within int range.
        /// </summary>
        public const long MAX_PACK_SIZE = 15 * 1048576; // 15 Mb
	    public const int MAX_LOGS_COUNT = 10;
	    public const int MAX_REPLAYS_COUNT = 10;
	    /// <summary>
	    /// 4 * 1048576 = 4,194,304 bytes for each log file.
	    /// </summary>
	    public const int MAX_LOG_FILE_SIZE = 4 * 1048576; // 4 Mb
	    public const long MAX_WRITE_TIME_DIFF = 864000000000L;

	    /// <summary>
	    /// 50 * 1048576 = 52,428,800 bytes. Like the normal limit, the product stays within int
	    /// range before it is widened.
	    /// </summary>
	    public const long MAX_PACK_SIZE_TEST_MODE = 50 * 1048576; // 50 Mb
	    /// <summary>
	    /// 20 * 1048576 = 20,971,520 bytes, which is five times the normal log file limit.
	    /// </summary>
	    public const int MAX_LOG_FILE_SIZE_TEST_MODE = 20 * 1048576; // 20 Mb
	}
}
