/*
 * Holds a source slot, a target slot and a list of slots gathered as matching.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Match3
{
    public class DataHelp
    {
        public ISlot from;
        public ISlot to;
        public List<ISlot> matching = new List<ISlot>();
    }
}
