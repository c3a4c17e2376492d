/*
 * A Fungus flowchart command that puts characters and tagged iso objects into one named iso group,
 * then hands control back to the flowchart. OnEnter gets three managers from the flowchart. It
 * resolves each character name to its GameObject's IsoObject and asks the location's IsoWorld for
 * the objects matching each tag. It passes every result to the group manager. Serialize and
 * DeSerialize store the three settings under matching keys.
 */
using UnityEngine;
using System.Collections.Generic;
using IsoTools;
using Match3Museum;
using Common;

namespace Fungus
{
    [CommandInfo("Narrative/ISO",
                 "Add Iso Group",
                 "Add Iso Group")]
    [AddComponentMenu("")]
    public class AddIsoGroup : Command
    {
        /// <summary>
        /// Name of the group that every collected object is added to.
        /// </summary>
        [SerializeField] private string _isoGroup = string.Empty;
        /// <summary>
        /// Character names; each is looked up through the characters manager and adds one object.
        /// </summary>
        [SerializeField] private List<string> _characters = new List<string>();
        /// <summary>
        /// Tags; each can match several IsoObjects in the location's world.
        /// </summary>
        [SerializeField] private List<string> _tagObjects = new List<string>();

        public override void OnEnter()
        {
            IIsoGroupManager isoGroupManager = GetFlowchart().GetInterface<IIsoGroupManager>();
            ICharactersManager charactersManager = GetFlowchart().GetInterface<ICharactersManager>();
            ILocationMap locationMap = GetFlowchart().GetInterface<ILocationMap>();

            foreach (string character in _characters)
            {
                GameObject go = charactersManager.GetCharacterByName(character).Transform.gameObject;
                isoGroupManager.AddToGroup(_isoGroup, go.GetComponent<IsoObject>());
            }

            IsoWorld world = locationMap.Transform.GetComponent<IsoWorld>();
            // An object carrying two listed tags is passed to AddToGroup once per tag.
            foreach (string tagObject in _tagObjects)
            {
                foreach (IsoObject isoObject in world.GetIsoObjectsByTag(tagObject))
                {
                    isoGroupManager.AddToGroup(_isoGroup, isoObject);
                }
            }

            // Called only after every addition, so the next command sees the filled group.
            Continue();
        }

        public override Color GetButtonColor()
        {
            return Color.yellow;
        }

        public override void Initialize()
        {
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary <string, object> data = new Dictionary<string, object>();
            
            // Stores the full type name with the settings; DeSerialize does not read it back.
            data.Add("className", typeof(AddIsoGroup).ToString());
            data.Add("isoGroup", _isoGroup);
            data.Add("characters", _characters);
            data.Add("tagObjects", _tagObjects);

            return data;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            // The keys match those written by Serialize, so a serialized command round-trips.
            _isoGroup = ParseUtils.Parse<string>("isoGroup", dic, string.Empty);
            _characters = ParseUtils.ParseList<string>("characters", dic, new List<string>());
            _tagObjects = ParseUtils.ParseList<string>("tagObjects", dic, new List<string>());
        }
    }
}
