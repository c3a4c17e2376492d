/*
 * Computes a list of RateData from a list of slots through ClaclulateRateData.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IRateDataCalculate
    {
        List<RateData> ClaclulateRateData(List<ISlot> arrSlots);
    }
}
