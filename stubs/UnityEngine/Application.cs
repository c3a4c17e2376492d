// Stand-in for UnityEngine's Application and Screen (Unity engine, not rebuilt): a Linux player with fixed, documented values.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hindi,
        Hugarian = Hungarian
    }

    public enum ScreenOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string p && p.Length > 0
            ? p : Path.Combine(Path.GetTempPath(), "Match3Museum", "persistent")).FullName;

        /// <summary>
        /// Always LinuxPlayer here, whatever the host; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always true in this stub; in Unity it is false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// The version and identifier are fixed strings here; Unity reads both from the project's
        /// player settings.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.match3museum.game";

        // From CultureInfo.CurrentUICulture's English name where it names a member, else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string code = culture.TwoLetterISOLanguageName, full = culture.Name;
                if (code == "zh")
                {
                    return full.Contains("Hant") || full.EndsWith("TW") || full.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                string english = code == "nb" || code == "nn" || code == "no" ? "Norwegian" : code == "sr" || code == "hr" ? "SerboCroatian" : culture.EnglishName.Split(' ', '(')[0];
                return Enum.TryParse(english, false, out SystemLanguage lang) && !char.IsDigit(english[0]) && lang != SystemLanguage.Unknown ? lang : SystemLanguage.English;
            }
        }

        /// <summary>No browser is opened; the last URL asked for is kept until the engine is reset.</summary>
        public static string OpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            OpenedURL = url;
        }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
            EngineLoop.Quit();
        }

        /// <summary>
        /// The exit code is ignored in this stub; Unity hands it to the process on quit.
        /// </summary>
        public static void Quit(int exitCode) => Quit();

        [ThreadStatic] private static bool s_Raising;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (s_Raising)
            {
                return;
            }
            s_Raising = true;
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            finally
            {
                s_Raising = false;
            }
        }

        internal static void RaiseQuitting() => quitting?.Invoke();

        internal static void ResetEvents()
        {
            logMessageReceived = null;
            quitting = null;
            OpenedURL = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 in this stub, unlike Unity, which reports the current
        /// resolution.
        /// </summary>
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
