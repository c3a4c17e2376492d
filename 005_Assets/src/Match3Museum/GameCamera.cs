/*
 * Implements IGameCamera with no members beyond a parameterless constructor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using WelriNex;
using Common;

namespace Match3Museum
{
    public class GameCamera : IGameCamera
    {
        public GameCamera () {}
    }
}
