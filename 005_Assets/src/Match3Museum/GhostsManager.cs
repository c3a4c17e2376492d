/*
 * Spawns and removes the wandering ghosts of the general museum map. The constructor subscribes to
 * map load, map destroy and interactive objects being hidden. When the general museum map loads,
 * existing ghosts are freed and two ghosts are spawned for each of Egypt and Greece whose shadow
 * object is visible, and each ghost roams its own location's points. Hiding a shadow removes that
 * location's ghosts, and destroying any map frees them all.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class GhostsManager: IGhostsManager
    {
        /// <summary>
        /// Every ghost spawned by Create; Remove and Free destroy their game objects and drop them
        /// from this list.
        /// </summary>
        private List<GhostFly> ghosts = new List<GhostFly>();
        private readonly Common.IResourcesManager _resourcesManager;
        private readonly IInteractiveObjectsController _interactiveObjectController;

        public GhostsManager(Common.IResourcesManager resourcesManager
            ,IInteractiveObjectsController interactiveObjectController, ILocationMap locationMap)
        {
            _resourcesManager = resourcesManager;
            _interactiveObjectController = interactiveObjectController;

            _interactiveObjectController.Hidden += OnHidden;
            locationMap.MapLoaded += OnMapLoaded;
            locationMap.MapDestroyed += OnMapDestroyed;
        }

        private void OnHidden(object sender, Common.EventArgsGeneric<InteractiveObjectsNames> e)
        {
            // Only the two shadow objects matter, and any other hidden object is ignored.
            switch (e.SomeObject)
            {
                case InteractiveObjectsNames.museum_egypt_shadow:
                    Remove(MuseumLocation.egypt);
                    break;

                case InteractiveObjectsNames.museum_greece_shadow:
                    Remove(MuseumLocation.greece);
                    break;
            }
        }

        private void Remove(MuseumLocation location)
        {
            // Walking backwards keeps RemoveAt from shifting an unvisited ghost into an index
            // already passed.
            for (var i = ghosts.Count - 1; i >= 0; i--)
            {
                var ghost = ghosts[i];
                if (ghost.location== location)
                {
                    Utils.Destroy(ghost.gameObject);
                    ghosts.RemoveAt(i);
                }
            }
        }

        private void OnMapLoaded(object sender, Common.EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            // Other maps get no ghosts.
            if (e.SomeSecondObject == MapNames.general_museum)
            {
                Create(e.SomeFirstObject);
            }
        }

        private void OnMapDestroyed(object sender, Common.EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            // Runs for any map, not only the museum, and destroys every ghost.
            Free();
        }

        private void Create(ILocationVisual visualMap)
        {
            // Freeing first stops a repeated load from leaving the previous set of ghosts alive.
            Free();

            GhostPoint[] points = visualMap.GetGhostsPoints();

            List<GhostPoint> egypt = new List<GhostPoint>();
            List<GhostPoint> greece = new List<GhostPoint>();
            // Points whose location is neither Egypt nor Greece are dropped.
            for (int i = 0; i < points.Length; i++)
            {
                GhostPoint gp = points[i];
                if (gp.location == MuseumLocation.egypt)
                {
                    egypt.Add(gp);
                }

                if (gp.location == MuseumLocation.greece)
                {
                    greece.Add(gp);
                }
            }

            GameObject ghostPrefab = _resourcesManager.LoadResource<GameObject>("ghost");

            // A location gets two ghosts only while its shadow object is visible, and none
            // otherwise.
            int egyptGhosts = _interactiveObjectController.IsVisible(InteractiveObjectsNames.museum_egypt_shadow) ? 2 : 0;
            int greeceGhosts = _interactiveObjectController.IsVisible(InteractiveObjectsNames.museum_greece_shadow) ? 2 : 0;
            for (var i = 0; i < egyptGhosts; i++)
            {
                CreateGhost(ghostPrefab, MuseumLocation.egypt, visualMap.Transform, egypt);
            }

            for (var i = 0; i < greeceGhosts; i++)
            {
                CreateGhost(ghostPrefab, MuseumLocation.greece, visualMap.Transform, greece);
            }
        }

        private void CreateGhost(GameObject go, MuseumLocation location, Transform parent, List<GhostPoint> points)
        {
            // Requires a non-empty list; the integer Range excludes its upper bound, so n is a
            // valid index into the points.
            int n = UnityEngine.Random.Range(0, points.Count);
            Vector3 pos = points[n].transform.position;

            GameObject ghost = MonoBehaviour.Instantiate(go);
            // Setting the world position after parenting puts the ghost exactly on the chosen
            // point while it sits under the map's transform.
            ghost.transform.SetParent(parent);
            ghost.transform.position = pos;

            GhostFly gf = ghost.AddComponent<GhostFly>();
            gf.location = location;
            // Both ghosts of a location share this same point list.
            gf.Initialize(points);

            ghosts.Add(gf);
        }

        private void Free()
        {
            for (int i = 0; i < ghosts.Count; i++)
            {
                // Unity's null comparison also skips ghosts whose objects were already destroyed
                // elsewhere.
                if (ghosts[i]!=null)
                {
                    Utils.Destroy(ghosts[i].gameObject);
                }
            }

            ghosts.Clear();
        }
    }
}
