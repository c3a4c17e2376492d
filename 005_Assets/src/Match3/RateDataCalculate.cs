/*
 * Scores a group of matched slots by sorting them into rows and columns, picking the fullest row
 * and the fullest column, and flagging each slot that lies in one reaching the configured match
 * length. Every slot gets the same rate, derived from the group size. The config supplies only
 * that minimum match length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public class RateDataCalculate : IRateDataCalculate
    {
        /// <summary>
        /// Source of AmountMatches, the minimum line length that counts as a horizontal or vertical
        /// match.
        /// </summary>
        private readonly ICommonLevelConfig _commonConfig;
        public RateDataCalculate(ICommonLevelConfig commonConfig)
        {
            _commonConfig = commonConfig;
        }
        public List<RateData> ClaclulateRateData(List<ISlot> arrSlots)
        {
            List<RateData> arrItemRate = new List<RateData>();
            
            int fillAmount = arrSlots.Count;
            
            // Outer keys are row (y) or column (x); inner keys are slot Index, so a slot listed
            // twice is counted once per line.
            Dictionary<int, Dictionary<int, ISlot>> dictSlotsHorizontal = new Dictionary<int, Dictionary<int, ISlot>>();
            Dictionary<int, Dictionary<int, ISlot>> dictSlotsVertical = new Dictionary<int, Dictionary<int, ISlot>>();
            foreach (var itemCount in arrSlots)
            {
                //horizontal
                if (!dictSlotsHorizontal.ContainsKey(itemCount.SlotIndices.y))
                {
                    dictSlotsHorizontal[itemCount.SlotIndices.y] = new Dictionary<int, ISlot>();
                }
                if (!dictSlotsHorizontal[itemCount.SlotIndices.y].ContainsKey(itemCount.Index))
                {
                    dictSlotsHorizontal[itemCount.SlotIndices.y].Add(itemCount.Index, itemCount);
                }
                
                //vertical
                if (!dictSlotsVertical.ContainsKey(itemCount.SlotIndices.x))
                {
                    dictSlotsVertical[itemCount.SlotIndices.x] = new Dictionary<int, ISlot>();
                }
                if (!dictSlotsVertical[itemCount.SlotIndices.x].ContainsKey(itemCount.Index))
                {
                    dictSlotsVertical[itemCount.SlotIndices.x].Add(itemCount.Index, itemCount);
                }
            }
            
            // The strict comparison keeps the first line met with the top count on ties; -1
            // remains only if there were no slots.
            int maxAmouuntHorizontal = int.MinValue;
            int maxRateHorizontal = -1;
            foreach (var kvpSlot in dictSlotsHorizontal)
            {
                int _rate = kvpSlot.Value.Count;
                if (_rate > maxAmouuntHorizontal)
                {
                    maxAmouuntHorizontal = _rate;
                    maxRateHorizontal = kvpSlot.Key;
                }
            }
            int maxAmouuntVertical = int.MinValue;
            int maxRateVertical = -1;
            foreach (var kvpSlot in dictSlotsVertical)
            {
                int _rate = kvpSlot.Value.Count;
                if (_rate > maxAmouuntVertical)
                {
                    maxAmouuntVertical = _rate;
                    maxRateVertical = kvpSlot.Key;
                }
            }
            // With an empty input the key -1 is absent, and this lookup throws
            // KeyNotFoundException.
            Dictionary<int, ISlot> dictSlotHorizontalMatch = dictSlotsHorizontal[maxRateHorizontal];
            Dictionary<int, ISlot> dictSlotVerticalMatch = dictSlotsVertical[maxRateVertical];
            // Example: four slots, three in row 2 and one in row 5, with AmountMatches 3. The
            // three in row 2 get isHorizontal and the other slot does not.
            foreach (var slot in arrSlots)
            {
                bool isHorizontal = dictSlotHorizontalMatch.Count >= _commonConfig.AmountMatches && dictSlotHorizontalMatch.ContainsKey(slot.Index);
                bool isVertical = dictSlotVerticalMatch.Count >= _commonConfig.AmountMatches && dictSlotVerticalMatch.ContainsKey(slot.Index);
                var data = new RateData();
                data.isHorizontal = isHorizontal;
                data.isVertical = isVertical;
                // Rate is the total group size, duplicates included, clamped to 3..6: 4 slots give
                // 4 and 8 give 6. Groups of one or two keep the default.
                if (fillAmount > 2)
                {
                    data.rate = Mathf.Clamp(fillAmount, 3, 6);
                }
                data.slot = slot;
                arrItemRate.Add(data);
            }
            
            return arrItemRate;
        }
    }
}
