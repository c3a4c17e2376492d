// Stand-in for Melteria's device-id plugin (a vendor SDK; its native side is not rebuilt): the id of
// this device is made once and kept in PlayerPrefs, so it stays the same from one start to the next.
using System;
using UnityEngine;

namespace Melteria.DeviceId
{
    public static class DeviceId
    {
        private const string Key = "melteria_device_id";

        public static string GetId()
        {
            if (!PlayerPrefs.HasKey(Key))
            {
                PlayerPrefs.SetString(Key, Guid.NewGuid().ToString("N"));
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetString(Key);
        }
    }
}
