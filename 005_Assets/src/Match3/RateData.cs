/*
 * Pairs a slot with an integer rate and separate horizontal and vertical flags.
 */
namespace Match3
{
    public class RateData
    {
        public int rate;
        public ISlot slot;
        public bool isHorizontal;
        public bool isVertical;
    }
}
