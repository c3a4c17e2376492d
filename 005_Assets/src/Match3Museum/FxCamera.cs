/*
 * MonoBehaviour component implementing IFxCamera, declaring no members in its body.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Match3Museum
{
    public class FxCamera : MonoBehaviour, IFxCamera
    {
    }
}
