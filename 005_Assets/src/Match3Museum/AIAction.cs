/*
 * Runs a character's behaviour as a queue of actions. AITransaction starts each action after
 * copying the shared parameters into it, and starts the next when the action raises Ended,
 * whatever its success. An AIAction does its work in DoAction and must end through OnEndAction or
 * EndAction, or the transaction stalls. The move action turns a target position into a tile path
 * for its path-walking base, while the turn and stop actions act at once and end within the call.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// One step of a character's transaction: it runs on StartAction and raises Ended with its
    /// success.
    /// </summary>
    public abstract class AIAction
    {
        protected readonly IEntityController _entity;

        protected AIAction(IEntityController entity, AIActionID id)
        {
            _entity = entity;
            ID = id;
        }

        public event EventHandler<EventArgsGeneric<bool>> Ended;

        public AIActionID ID { get; }

        /// <summary>
        /// Filled by the action's creator and by the transaction; subclasses read their inputs by
        /// key, and reading a key that is not present throws.
        /// </summary>
        public Dictionary<TypeOfParam, object> ActionParams { get; } = new Dictionary<TypeOfParam, object>();

        public void StartAction()
        {
            DoAction();
        }

        protected abstract void DoAction();

        /// <summary>
        /// Shorthand for a successful end.
        /// </summary>
        protected void OnEndAction()
        {
            EndAction(true);
        }

        protected void EndAction(bool success)
        {
            Ended?.Invoke(this, new EventArgsGeneric<bool>(success));
        }
    }

    /// <summary>
    /// Runs its actions one after another; each gets the transaction's parameters it does not set
    /// itself.
    /// </summary>
    public class AITransaction
    {
        private readonly Dictionary<TypeOfParam, object> _params;
        private readonly Queue<AIAction> _actions = new Queue<AIAction>();

        public AITransaction(Dictionary<TypeOfParam, object> transactionParams)
        {
            // The dictionary is stored by reference, not copied, so its owner's later changes
            // reach actions not yet started.
            _params = transactionParams;
        }

        public bool IsActive { get; private set; }

        public void AddAction(AIAction action)
        {
            _actions.Enqueue(action);
        }

        public void StartTransaction()
        {
            IsActive = true;
            StartNext();
        }

        private void StartNext()
        {
            // IsActive drops only when the queue is empty; an unsuccessful action does not cancel
            // the rest.
            if (_actions.Count == 0)
            {
                IsActive = false;
                return;
            }
            var action = _actions.Dequeue();
            foreach (var param in _params)
            {
                // TryAdd keeps a value the action already holds, so per-action settings override
                // the transaction's.
                action.ActionParams.TryAdd(param.Key, param.Value);
            }
            // Subscribed before StartAction because actions such as turn and stop end inside that
            // call; a chain of them makes StartNext recurse once per action.
            action.Ended += HandleActionEnded;
            action.StartAction();
        }

        /// <summary>
        /// Detaches from the finished action before starting the next, so a repeated Ended from it
        /// cannot skip a queued action.
        /// </summary>
        private void HandleActionEnded(object sender, EventArgsGeneric<bool> e)
        {
            ((AIAction)sender).Ended -= HandleActionEnded;
            StartNext();
        }
    }

    /// <summary>
    /// Walks the entity to ActionParams[Position] along the path the map's solver finds; with no
    /// path it ends at once, unsuccessful.
    /// </summary>
    public class AIMoveToPoint : AIMoveToPointPath
    {
        private readonly ILocationMap _locationMap;
        private readonly INodeWalkable _walkable;

        public AIMoveToPoint(IEntityController entity, ILocationMap locationMap, INodeWalkable walkable) : base(entity)
        {
            _locationMap = locationMap;
            _walkable = walkable;
        }

        protected override void DoAction()
        {
            var map = _locationMap.Map;
            var target = (UnityEngine.Vector3)ActionParams[TypeOfParam.Position];
            // Both ends are snapped to map tiles through their visual positions before the solver
            // searches with the walkable rule.
            var start = map.GetIndices(map.GetIndexFromVisualPosition(_entity.Position));
            var path = map.GetSolver().Search(start, map.GetIndices(map.GetIndexFromVisualPosition(target)), _walkable);
            if (path == null)
            {
                EndAction(false);
                return;
            }
            var points = new List<Point>();
            foreach (var node in path)
            {
                points.Add(new Point { Position = node.VisualPosition });
            }
            // The first node is the tile the entity stands on; the last is the target itself.
            points.RemoveAt(0);
            // For example, a path A, B, C becomes B followed by the exact target in place of C,
            // and a one-tile path becomes just the target.
            if (points.Count > 0)
            {
                points.RemoveAt(points.Count - 1);
            }
            points.Add(new Point { Position = target });
            // Written before base.DoAction is called, replacing any Path the action already held.
            ActionParams[TypeOfParam.Path] = points;
            base.DoAction();
        }
    }

    public class AIActionTurn : AIAction
    {
        public AIActionTurn(IEntityController entity) : base(entity, AIActionID.TurnAction)
        {
        }

        protected override void DoAction()
        {
            // Direction must be in ActionParams as a CharacterDirection, set by the creator or the
            // transaction; the action ends right after the call.
            _entity.Rotate((CharacterDirection)ActionParams[TypeOfParam.Direction], true);
            OnEndAction();
        }
    }

    public class AIActionStop : AIAction
    {
        public AIActionStop(IEntityController entity) : base(entity, AIActionID.StopAction)
        {
        }

        protected override void DoAction()
        {
            // Switches to the idle animation and ends at once, without waiting for the animation
            // to play.
            _entity.SetAnimation("do_idle_base", true);
            OnEndAction();
        }
    }
}
