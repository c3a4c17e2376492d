/*
 * Mutable holder for a list of removed-item records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public class RemovedData
    {
        public List<RemovedItemData> array = new List<RemovedItemData>();
    }
}
