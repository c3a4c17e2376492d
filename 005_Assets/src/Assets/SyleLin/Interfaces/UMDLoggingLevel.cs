/*
 * Bit flags for log verbosity: Errors 1, Warnings 2, Logs 4; OFF and DEBUG alias None and All.
 */
using System;

namespace Assets.SyleLin.Interfaces
{
    [Flags]
    public enum UMDLoggingLevel
    {
        None                 = 0,
        Errors               = 1 << 0,
        Warnings             = 1 << 1,
        ErrorsAndWarnings    = 1 << 0 | 1 << 1,
        Logs                 = 1 << 2,
        /// <summary>
        /// Adding works because the operands share no bits: 4 + 3 = 7.
        /// </summary>
        All                  = Logs + ErrorsAndWarnings,
        OFF                  = None,
        DEBUG                = All,

    }
}
