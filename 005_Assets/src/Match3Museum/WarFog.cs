/*
 * Records opened map areas. OpenArea gets the named area's ints from the IMapConfig passed to the
 * constructor, appends them to openedArea and then calls UpdateFog.
 */
using System.Collections.Generic;
using DG.Tweening;
using Match3Museum;
using UnityEngine;

namespace Match3Museum
{
    public class WarFog : IWarFog
    {
        private readonly IMapConfig _mapConfig;
        private List<int> openedArea = new List<int>();
        
        public WarFog(IMapConfig mapConfig) 
        {
            _mapConfig = mapConfig;
        }

        public void Initialize()
        {
        }

        public void OpenArea(string name)
        {
            // AddRange does not check for duplicates, so opening the same area twice adds its
            // values twice.
            openedArea.AddRange(_mapConfig.GetArea(name));
            UpdateFog();
        }

        private void UpdateFog()
        {
        }
    }
}
