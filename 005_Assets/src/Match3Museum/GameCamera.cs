using DG.Tweening;
using UnityEngine;
using Match3Museum.CameraComponents;
using MuseumGame.CameraEvents;
using UnityEngine.Events;
using WelriNex;
using ErebusDebugging.TestObjects;
using ErebusDebugging;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Empty camera implementation.
    /// </summary>
    public class GameCamera : IGameCamera
    {
        public GameCamera () {}
    }
}
