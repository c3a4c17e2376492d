/*
 * Default settings: the logs path template, where {0} takes a base path, the default server URL,
 * logging level None, no log file, schema id 2 and the platform id.
 */
using Assets.SyleLin.Interfaces;

namespace Assets.SyleLin.Engine.Const
{
    public static class UMDConstant
    {
        public const string PathLogsTemplate = "{0}logs";
        public const string DefaultServerUrl = "https://inga-api.example/api";
        public const UMDLoggingLevel DefaultLoggingLevel = UMDLoggingLevel.None;
        public const bool DefaultLogFileEnabled = false;
        public const int DefaultSchemaId = 2;
        public const string DefaultPlatformId = "googleplay";
    }
}
