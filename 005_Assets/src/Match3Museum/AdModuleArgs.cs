/*
 * Event arguments carrying one NetId string, fixed at construction.
 */
using System;

namespace Match3Museum
{
    public class AdModuleArgs : EventArgs
    {
        public readonly string NetId;

        internal AdModuleArgs(string netId)
        {
            this.NetId = netId;
        }
    }
}
