/*
 * Lists portrait names, finds a portrait by name and names the background prefab for a location
 * and facing.
 */
using System.Collections.Generic;
using Fungus;

namespace PortraitSystem
{
    public interface IPortraitsConfig
    {
        List<string> GetAllPortraitsNames();

        Portrait GetPortraitByName(string name);

        string GetBackgroundPrefabName(MapNames location, FacingDirection direction);
    }
}
