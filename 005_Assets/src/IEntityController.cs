using System;
using Common;
using Match3Museum;
using UnityEngine;

/// <summary>
/// A character on the map. Positions are in the map's local space.
/// </summary>
public interface IEntityController
{
    int ID { get; }

    Transform Transform { get; }

    Vector2 Position { get; }

    /// <summary>
    /// Compared with a squared distance.
    /// </summary>
    float StoppingDistance { get; }

    bool IsActiveTransaction { get; }

    void SetTransaction(AITransaction transaction);

    void SetAnimation(string animationName, bool loop);

    void Move(Vector3 position);

    void Rotate(CharacterDirection direction, bool animated);

    /// <summary>
    /// Walks straight to the point; the callback gets true once it is reached.
    /// </summary>
    void MoveToPoint(Vector3 position, bool ignoreNavMesh, Action<bool> onDone);
}
