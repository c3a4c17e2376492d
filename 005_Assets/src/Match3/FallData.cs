/*
 * Mutable holder for a list of TimeVector points, created empty so callers can add to it directly.
 */
using System.Collections.Generic;

namespace Match3
{
    public class FallData
    {
        public List<TimeVector> points = new List<TimeVector>();
    }
}
