/*
 * Matches when any rule parameter equals the type name of a celebration that is active, or of any
 * celebration whose timer has started and not yet stopped; a null parameter list or null manager
 * gives false.
 */
using System;
using System.Linq;

namespace Common
{
public class ByEventLoadResourceRule : BaseLoadResourceRule
{
	public override bool IsFit(LoadResourceContext context)
	{
		return _Parameters != null && context.ImprovedCelebrationsManager != null &&
		       _Parameters.Any(parameter =>
		       {
			       return context.ImprovedCelebrationsManager.ActiveCelebrations.Any(
				       c => c.Type.ToString() == parameter) || context.ImprovedCelebrationsManager.Celebrations.Any(
				       c =>
				       {
					       var celebrationTimer = context.ImprovedCelebrationsManager.GetCelebrationTimer(c);
					       return c.Type.ToString() == parameter &&
					              celebrationTimer.WasAlreadyStartedBefore &&
					              !celebrationTimer.WasAlreadyStoppedBefore;
				       });
		       });
	}
}
}
