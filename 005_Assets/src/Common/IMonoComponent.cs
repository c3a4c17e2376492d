/*
 * Exposes the Unity GameObject behind a component.
 */
using UnityEngine;

namespace Common
{
    public interface IMonoComponent
    {
        GameObject GameObject { get; }
    }
}
