/*
 * Walks an entity through a list of waypoints taken from the action's parameters, one point at a
 * time. Each arrival callback starts the move to the next point until none remain, and then the
 * action ends.
 */
namespace Match3Museum
{
  using System.Collections.Generic;
  using UnityEngine;

  public class AIMoveToPointPath : AIAction
  {
    public struct Point
    {
      public Vector3 Position;
      public bool IgnoreNavMesh;
    }

    private List<Point> _path = new List<Point>();

    public AIMoveToPointPath(IEntityController entity) : base(entity, AIActionID.MoveToPointAction)
    {

    }

    protected override void DoAction()
    {
      // A null path parameter becomes an empty list, so it is logged and ends the action below.
      _path.AddRange((List<Point>)ActionParams[TypeOfParam.Path] ?? new List<Point>());

      if (_path.IsNullOrEmpty())
      {
        Debug.LogError("Null path");
        OnEndAction();
        return;
      }

      var animation = "do_walk_base";
      if (ActionParams.ContainsKey(TypeOfParam.Animations))
      {
        animation = (string)ActionParams[TypeOfParam.Animations];
      }

      // The squared 2D distance to the final point is compared with StoppingDistance. If the
      // entity is already close, it skips walking entirely.
      if (Vector2.SqrMagnitude(_entity.Position - (Vector2)_path[_path.Count - 1].Position) > _entity.StoppingDistance)
      {
        _entity.SetAnimation(animation, true);
        MoveNextPoint();
      }
      else
      {
        OnEndAction();
      }
    }

    private void MoveNextPoint()
    {
      var nextPoint = _path[0];
      // The point is removed before moving, so the callback's count shows only the points still
      // ahead.
      _path.RemoveAt(0);
      _entity.MoveToPoint(nextPoint.Position, nextPoint.IgnoreNavMesh, (result) =>
      {
        if (_path.Count == 0)
        {
          OnEndAction();
        }
        else
        {
          MoveNextPoint();
        }
      });
    }
  }
}
