/*
 * Declares input tuning values: an expert mode flag, click and double click duration thresholds,
 * two tilt dot thresholds, a relative drag start distance, and whether a long tap starts a drag.
 */
namespace Match3Museum
{
    public interface IInputControllerConfig 
    {
        bool ExpertModeEnabled { get; }
        float ClickDurationThreshold { get; }
        float DoubleclickDurationThreshold { get; }
        float TiltMoveDotTreshold { get; }
        float TiltHorizontalDotThreshold { get; }
        float DragStartDistanceThresholdRelative { get; }
        bool LongTapStartsDrag { get; }
    }
}
