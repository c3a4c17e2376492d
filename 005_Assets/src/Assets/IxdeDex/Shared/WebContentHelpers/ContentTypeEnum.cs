/*
 * Holds the enums used by the web content helpers: content kinds, debug log levels, download event
 * kinds, file save modes, HTML tag sign kinds, Unity resource kinds and web content levels.
 */
namespace Assets.IxdeDex.Shared.WebContentHelpers
{
    public enum ContentTypeEnum
    {
        Undefined,
        HTML,
        CSS,
        AllAnotherContent
    }

    public enum DebugPrintEnum
    {
        Log,
        Warning,
        Error,
        Test
    }

    public enum DownloadEventTypeEnum
    {
        Undefined,
        Error,
        SingleContentDownloaded,
        MultipleContentDownloaded,
        MultipleContentLoadingAtPause,
        OkNeedChildDownloading,
        ProgressChanged,
        AllTheBest
    }

    /// <summary>
    /// Temp is 0 and is therefore the default mode.
    /// </summary>
    public enum FileSaveMode
    {
        Temp,
        Normal
    }

    public enum HTMLTagSignType
    {
        Undefined,
        Open,
        Close,
        OpenClose
    }

    public enum UnityResourceEnum
    {
        Undefined,
        Texture2D
    }

    /// <summary>
    /// Has no Undefined member, so the default value is Root (0).
    /// </summary>
    public enum WebContentEnum
    {
        Root,
        Campaign,
        Button,
        Page,
        Resource
    }
}
