/*
 * Holds the player's name, raising NameChanged with it, and reports whether a name exists.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    public interface IPlayerNameHolder
    {
        event EventHandler<EventArgsGeneric<string>> NameChanged;
        string Name { get; set; }

        bool HasName();
    }
}
