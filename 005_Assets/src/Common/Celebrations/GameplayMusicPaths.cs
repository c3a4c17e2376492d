/*
 * Holds the resource path of the dinosaurs gameplay music loop.
 */
namespace Common.Celebrations
{
    public static class GameplayMusicPaths
    {
        public const string Dinosaurs = "Audio/ambience/m_gameplay_loop_dinosaurs";
    }
}
