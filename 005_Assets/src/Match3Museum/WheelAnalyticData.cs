/*
 * Holds one wheel spin's analytics values; Reset sets the numbers to zero and the strings to
 * empty.
 */
namespace Match3Museum
{
    public class WheelAnalyticData
    {
        public float duration;
        public string type;
        public string prize_type;
        public int prize_amount;

        public WheelAnalyticData()
        {
        }

        public void Reset()
        {
            duration = 0;
            type = string.Empty;
            prize_type = string.Empty;
            prize_amount = 0;
        }
    }
}
