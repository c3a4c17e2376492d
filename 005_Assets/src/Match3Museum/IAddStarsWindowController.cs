/*
 * Exposes only an event raised when getting stars is clicked.
 */
using System;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public interface IAddStarsWindowController
    {
        event EventHandler GetStarsClicked;
    }
}
