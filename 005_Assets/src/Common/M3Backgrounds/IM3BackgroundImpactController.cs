namespace Common.M3Backgrounds
{
    /// <summary>
    /// Joins the background impact units to the match-3 backgrounds holder.
    /// </summary>
    public interface IM3BackgroundImpactController
    {
    }
}
