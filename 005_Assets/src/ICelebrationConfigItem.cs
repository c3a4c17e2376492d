/*
 * One celebration event's id, parameters, and start and restart checks.
 */
using System.Collections.Generic;
using Match3Museum;

public interface ICelebrationConfigItem
{
	Dictionary<string, object> Params { get; }
	string EventId { get; }
	List<CheckData> CheckData { get; }
	List<CheckData> RestartCheckData { get; }
}
