/*
 * Fungus flowchart command that moves a named character to a named spawn point of the currently
 * loaded location and turns it to a chosen direction. OnEnter gets its services from the
 * flowchart, finds the location config by the loaded map's name, and takes the spawn point from
 * it. It then converts the point into the map's local space, moves and rotates the character if
 * one exists, and continues the flowchart either way. Serialize and DeSerialize carry only the
 * spawn point name.
 */
using UnityEngine;
using Match3Museum;

namespace Fungus
{
	[CommandInfo("Narrative",
	             "Change Position Character",
	             "Change Position Character",
	             0)]
	[AddComponentMenu("")]
	public class ChangeCharacterPosition : Command 
    {
        public string NameRespawnPoint { get { return nameRespawnPoint; } }
        public Common.CharacterDirection Direction { get { return characterDirection; } }
        public string CharacterName { get { return characterName; } }

        [SerializeField]
        private string characterName = string.Empty;

        [SerializeField]
        private Common.CharacterDirection characterDirection = Common.CharacterDirection.Bottom;

        [SerializeField]
        private string nameRespawnPoint = string.Empty;

        public override void OnEnter()
        {
            var poolManager = GetFlowchart().GetInterface<Common.IPoolManager>();
            var charactersManager = GetFlowchart().GetInterface<ICharactersManager>();
            var locationMap = GetFlowchart().GetInterface<ILocationMap>();
            var locationConfig = GetFlowchart().GetInterface<Common.ILocationsConfig>();
            var persistence = GetFlowchart().GetInterface<IPointsConfig>();

            var currentMapName = locationMap.GetLoadedMapName();
            var location = locationConfig.GetLocationByName(currentMapName);

            var point = location.GetSpawnPoint(nameRespawnPoint);

            // Spawn positions are world-space, but the character is moved in the map transform's
            // local space. For example, a point at world (5,0,0) under a map at (2,0,0) with no
            // rotation or scale becomes (3,0,0).
            var pos = locationMap.Transform.InverseTransformPoint(point.position);

            var character = charactersManager.GetCharacterByName(characterName);
            // An unknown character name is skipped quietly, and the flowchart still continues
            // below.
            if (character != null)
            {
                character.Move(pos);
                character.Rotate(characterDirection, false);
            }

            // Continue hands control to the next command; without it the block would stop at this
            // one.
            Continue();
        }

        public override Color GetButtonColor()
        {
            return new Color32(100, 253, 200, 255);
        }

        public override void Initialize()
        {

        }

        /// <summary>
        /// Only the class name and spawn point name are written, so character name and direction
        /// are not carried through serialization.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> Serialize()
        {
            var dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("className", typeof(ChangeCharacterPosition).ToString());
            dic.Add("nameRespawnPoint", nameRespawnPoint);
            return dic;
        }

        public override void DeSerialize(System.Collections.Generic.Dictionary<string, object> dic)
        {
            nameRespawnPoint = Common.ParseUtils.Parse("nameRespawnPoint", dic,string.Empty);
        }
    }
}
