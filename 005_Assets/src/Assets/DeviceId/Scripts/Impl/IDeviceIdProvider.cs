/*
 * Contract for objects that return a device identifier as a string.
 */
using UnityEngine;

namespace Assets.DeviceId.Scripts.Impl
{
    interface IDeviceIdProvider
    {
        string GetId();
    }
}
