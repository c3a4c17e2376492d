/*
 * Looks up the command data configured for an action id.
 */
using UnityEngine;
using Common;

namespace Match3Museum
{
	public interface IActionsConfig
	{
		CommandData GetCommandDataByAction(AIActionID tp);
	}
}
