/*
 * Runs as a Fungus flowchart command that takes objects out of a named iso group. With _removeAll
 * set, it drops the whole group. Otherwise it removes the IsoObject of each listed character and
 * every IsoObject in the location's IsoWorld that carries each listed tag. It then hands control
 * to the next command. Its settings round-trip through a dictionary, so the keys in Serialize and
 * DeSerialize must stay in step.
 */
using System.Collections.Generic;
using Common;
using IsoTools;
using Match3Museum;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// Lists the command under Narrative/ISO in Fungus; the empty AddComponentMenu keeps it out of
    /// Unity's Add Component menu.
    /// </summary>
    [CommandInfoAttribute("Narrative/ISO", "Remove Iso Group", "Remove Iso Group", 0)]
    [AddComponentMenu("")]
    public class RemoveIsoGroup : Command
    {
        [SerializeField]
        private string _isoGroup = string.Empty;
        [SerializeField]
        private bool _removeAll = true;
        [SerializeField]
        private List<string> _characters = new List<string>();
        [SerializeField]
        private List<string> _tagObjects = new List<string>();

        public override void OnEnter ()
        {
            IIsoGroupManager isoGroupManager = GetFlowchart().GetInterface<IIsoGroupManager>();
            if (_removeAll)
            {
                isoGroupManager.RemoveGroup(_isoGroup);
            }
            else
            {
                ICharactersManager charManager = GetFlowchart().GetInterface<ICharactersManager>();
                ILocationMap location = GetFlowchart().GetInterface<ILocationMap>();

                foreach (string character in _characters)
                {
                    // Each character is looked up by name, and its GameObject must carry an
                    // IsoObject component to be removed.
                    isoGroupManager.RemoveFromGroup(_isoGroup, charManager.GetCharacterByName(character).Transform.gameObject.GetComponent<IsoObject>());
                }

                IsoWorld isoWorld = location.Transform.GetComponent<IsoWorld>();
                foreach (string tag in _tagObjects)
                {
                    List<IsoObject> isoObjects = isoWorld.GetIsoObjectsByTag(tag);
                    foreach (IsoObject isoObject in isoObjects)
                    {
                        isoGroupManager.RemoveFromGroup(_isoGroup, isoObject);
                    }
                }
            }
            // Reached only if nothing above throws; without it the flowchart would stop at this
            // command.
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
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("className", typeof(RemoveIsoGroup).ToString());
            dic.Add("isoGroup", _isoGroup);
            dic.Add("removeAll", _removeAll);
            dic.Add("characters", _characters);
            dic.Add("tagObjects", _tagObjects);
            return dic;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            // The defaults match the field initializers, so a dictionary missing a key gives the
            // same settings as a new command: empty group name, remove all, no characters and no
            // tags.
            _isoGroup = ParseUtils.Parse<string>("isoGroup", dic, string.Empty);
            _removeAll = ParseUtils.Parse<bool>("removeAll", dic, true);
            _characters = ParseUtils.ParseList<string>("characters", dic, new List<string>());
            _tagObjects = ParseUtils.ParseList<string>("tagObjects", dic, new List<string>());
        }
    }
}
