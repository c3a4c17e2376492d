/*
 * Picks the restart chapter data that applies to a given block and command index, and also exposes
 * the full array.
 */
using System.Linq;
using UnityEngine;

namespace Common
{
	[CreateAssetMenu(menuName = "Configs/RestartProgressConfig")]
	public class RestartProgressConfig : ScriptableObject, IRestartProgressConfig
	{
		[SerializeField]
		private RestartChapterData[] _data;

		public RestartChapterData FindDataForBlock(string blockName, int commandIndex)
		{
			RestartChapterData[] dataToRestart = _data
				.Where((RestartChapterData d) => { return d.IsBlockFitForRestart(blockName, commandIndex); })
				.ToArray();

			// More than one match is only logged as an error: execution continues and the first
			// match in array order is returned. No match returns null.
			if (dataToRestart.Length > 1)
			{
				Debug.LogError("There is more than 1 restart data in RestartProgressConfig for block " + blockName);
			}

			if (dataToRestart.Length == 0)
			{
				return null;
			}

			return dataToRestart[0];
		}

		public RestartChapterData[] GetAllData()
		{
			return _data;
		}
	}
}
