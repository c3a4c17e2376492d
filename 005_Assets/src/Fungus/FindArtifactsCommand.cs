/*
 * Flowchart command that opens the found-artifacts window modally with a header localization key
 * and a list of reward names. It keeps no runtime state, so Serialize returns an empty dictionary
 * and DeSerialize does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Match3Museum;

namespace Fungus
{
	[AddComponentMenu("")]
	[CommandInfo("Narrative",
		"Find Artifacts",
		"Find Artifacts")]
    public class FindArtifactsCommand : AbstractShowWindowCommand
    {
	    [SerializeField]
	    private string _headerLocalizationKey;

        [SerializeField]
        private string[] _rewardNames;

	    public override void OnEnter()
	    {
		    Dictionary<TypeOfParam, object> parameters = new Dictionary<TypeOfParam, object>
		    {
			    {TypeOfParam.Text, _headerLocalizationKey},
                {TypeOfParam.Reward, _rewardNames},
		    };
		    // Continue is not called here; the base class calls it when the window closes, so the
		    // flowchart waits until then.
		    ShowWindowInternal(LogicAtomWindow.FOUND_ARTEFACTS_WINDOW, parameters, true);
	    }

	    public override void Initialize()
	    {

	    }

	    public override Dictionary<string, object> Serialize()
	    {
		    return new Dictionary<string, object>();
	    }

	    public override void DeSerialize(Dictionary<string, object> dic)
	    {

	    }
    }
}
