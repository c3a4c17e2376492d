/*
 * Serializable named position; ChangeCharacterPosition looks one up by name and treats its
 * position as world-space.
 */
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class SpawnPoint
    {
        public Vector3 position;
        public string name = string.Empty;
    }
}
