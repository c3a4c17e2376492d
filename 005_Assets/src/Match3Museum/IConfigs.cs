/*
 * Exposes the energy cap, its accumulation time and a fade-texture scale coefficient.
 */
namespace Match3Museum
    {
    public interface IConfigs
        {
        int MaxEnergy { get; }
        int EnergyAccumulationTime { get; }
        float FadeTextureScaleCoeff { get; }
        }
    }
