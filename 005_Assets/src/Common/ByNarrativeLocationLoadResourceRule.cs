/*
 * Matches when the current narrative state's name contains any parameter as a substring.
 */
using System;
using System.Linq;

namespace Common
{
public class ByNarrativeLocationLoadResourceRule : BaseLoadResourceRule
{
    public override bool IsFit(LoadResourceContext context)
    {
        return _Parameters != null &&
            _Parameters.Any(p => context.NarrativeStatesModel.CurrentType.ToString().Contains(p));
    }
}
}
