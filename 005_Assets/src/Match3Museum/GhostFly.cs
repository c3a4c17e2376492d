/*
 * Moves a ghost endlessly between randomly chosen points. Initialize stores the point list and
 * starts a coroutine. The coroutine picks a point different from the last one, glides there over
 * 10 to 20 seconds, and then repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public class GhostFly : MonoBehaviour, IGhostFly
    {
        private List<GhostPoint> _points = new List<GhostPoint>();

        public MuseumLocation location
        {
            get;
            set;
        }

        private IEnumerator StartMove()
        {
            GhostPoint last = null;
            while (true)
            {
                int index = Random.Range(0, _points.Count);

                GhostPoint point = _points[index];
                // A null entry ends the whole coroutine, so the ghost stops moving for good.
                if (point==null)
                {
                    yield break;
                }

                // When the same point is drawn again, the coroutine waits one frame and draws
                // again instead of making a zero-length trip.
                if(last==point)
                {
                    yield return null;
                    continue;
                }

                var startPos = transform.localPosition;
                float time = Random.Range(10f, 20f);
                float dt = 0, tm = Time.time;

                // dt is the fraction of the trip done; with a time of 15, dt is 0.5 after 7.5 s.
                // It can pass 1 on the last frame, but Vector3.Lerp clamps it, so the ghost ends
                // exactly on the point.
                while (dt < 1)
                {
                    dt = (Time.time - tm) / time;

                    var vec = Vector3.Lerp(startPos, point.transform.localPosition, dt);
                    // Depth is forced to -20 on every frame, whatever the point's z.
                    vec.z = -20;
                    transform.localPosition = vec;

                    yield return null;
                }

                last = point;

                yield return null;
            }
        }

        public void Initialize(List<GhostPoint> points)
        {
            // The list is kept by reference, so the running coroutine sees any later changes the
            // caller makes to it.
            this._points = points;

            StartCoroutine(StartMove());
        }
    }
}
