/*
 * Matches only while the narrative state is Gallery and the current gallery floor's string form
 * equals one of the parameters exactly, case included.
 */
using System;
using System.Linq;
using Assets.scripts.Common.States.Narrative;

namespace Common
{
public class ByGalleryFloorLoadResourceRule : BaseLoadResourceRule
{
    public override bool IsFit(LoadResourceContext context)
    {
        return _Parameters != null && context.NarrativeStatesModel.CurrentType == NarrativeStateTypes.Gallery &&
               _Parameters.Any(p => context.GalleryFloorHolder.CurrentFloor.ToString().Equals(p));
    }
}
}
