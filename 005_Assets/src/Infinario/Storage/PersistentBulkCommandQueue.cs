/*
 * Persistent command queue that hands out up to BulkSize elements per call.
 */
using System;
using System.Collections.Generic;

namespace Infinario.Storage
{
    public class PersistentBulkCommandQueue : PersistentCommandQueue
    {
        private int BulkSize;

        public PersistentBulkCommandQueue(string name, int bulkSize) : base(1048576, name)
        {
            this.BulkSize = bulkSize;
        }

        public List<object> BulkDequeue(bool peek = true)
        {
            // Caps the batch size, e.g. 7 queued with BulkSize 5 gives 5, and 3 queued gives 3.
            int count = Math.Min(this.ElementCount, this.BulkSize);

            return this.MultiDequeue(count, peek);
        }
    }
}
