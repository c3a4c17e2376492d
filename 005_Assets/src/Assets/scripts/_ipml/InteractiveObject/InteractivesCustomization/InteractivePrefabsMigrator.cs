/*
 * Declares a Unity component type that adds no members beyond MonoBehaviour.
 */
using Match3;
using UnityEngine;

namespace Assets.scripts._ipml.InteractiveObject.InteractivesCustomization
{
    public class InteractivePrefabsMigrator: MonoBehaviour
    {
    }
}
