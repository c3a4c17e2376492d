/*
 * Holds the resource path of the dinosaurs main music loop.
 */
namespace Common.Celebrations
{
    public static class MainMusicPaths
    {
        public const string Dinosaurs = "Audio/ambience/m_main_loop_dinosaurs";
    }
}
