/*
 * Bundles a celebration's parameters, event id and two lists of check data. All of them are set
 * once in the constructor and are read-only from outside the class.
 */
using System.Collections.Generic;
using Match3Museum;

public class CelebrationConfigItem: ICelebrationConfigItem
{
	public CelebrationConfigItem(Dictionary<string, object> @params, string eventId,
		List<CheckData> checkData, List<CheckData> restartCheckData)
	{
		Params = @params;
		EventId = eventId;
		CheckData = checkData;
		RestartCheckData = restartCheckData;
	}
	
	public Dictionary<string, object> Params { get; private set; }
	public string EventId { get; private set; }
	public List<CheckData> CheckData { get; private set; }
	public List<CheckData> RestartCheckData { get; private set; }
}
