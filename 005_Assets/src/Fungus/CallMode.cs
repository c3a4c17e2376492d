/*
 * How a caller goes on after a call: stop, continue, or wait until finished.
 */
using UnityEngine;

namespace Fungus
{
    public enum CallMode
    {
        Stop,
        Continue,
        WaitUntilFinished
    }
}
