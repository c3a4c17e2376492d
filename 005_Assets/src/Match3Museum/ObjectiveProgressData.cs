/*
 * Groups an objective with its map progress, a target transform and the instProgress GameObject.
 */
using UnityEngine;

namespace Match3Museum
{
    public class ObjectiveProgressData
    {
        public IMapObjectiveProgress progress;
        public IObjective objective;
        public Transform target;
        public GameObject instProgress;
    }
}
