/*
 * Declares a ghost flyer with a settable MuseumLocation, initialised from a list of GhostPoint.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IGhostFly
    {
        MuseumLocation location { get; set; }
        void Initialize(List<GhostPoint> points);
    }
}
