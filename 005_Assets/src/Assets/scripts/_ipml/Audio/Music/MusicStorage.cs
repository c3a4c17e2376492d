/*
 * Keeps a list of background music entries for each music type, sorted by ascending Priority so
 * the last item is the one to play. Adding or removing an entry triggers a save. On save, the
 * lists are written under "music", with each type under "t" and its entries under "m". On load,
 * the lists are rebuilt from the same layout.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._ipml.Audio.Music
{
	public class MusicStorage : IMusicStorage
	{
		private readonly ISaveManager _saveManager;
		private readonly Dictionary<BackgroundMusicTypes, List<BackgroundMusicInfo>> _overrides = new Dictionary<BackgroundMusicTypes, List<BackgroundMusicInfo>>();

		public MusicStorage(ISaveManager saveManager, IGameInitializator gameInitializator)
		{
			_saveManager = saveManager;
			_saveManager.BeforeSavingToRepository += HandleSave;
			gameInitializator.UpdateGameStateFromRepository += HandleLoad;
		}

		public void AddMusic(BackgroundMusicTypes type, BackgroundMusicInfo info)
		{
			if (! _overrides.ContainsKey(type))
			{
				_overrides.Add(type, new List<BackgroundMusicInfo>());
			}
			
			// Keys are unique within a type; a duplicate is logged and ignored, and nothing is
			// saved.
			if (_overrides[type].Any(m => m.Key == info.Key))
			{
				Debug.LogError("You try to add already existing music override " + info.Key);
				return;
            }
            _overrides[type].Add(info);
			// Re-sorting after each add keeps the highest Priority last; OrderBy is stable, so
			// entries with equal priority stay in insertion order and the newest one wins.
			_overrides[type] = _overrides[type].OrderBy(i => i.Priority).ToList();
			_saveManager.Save(false, false);
        }

		public void RemoveMusic(BackgroundMusicTypes type, string key)
		{
			if (!_overrides.ContainsKey(type) || _overrides[type].All(i => i.Key != key))
			{
				Debug.LogError("You try to add already existing music override " + key);
				return;
			}
			_overrides[type].RemoveAll(i => i.Key == key);
			_saveManager.Save(false, false);
        }

		public bool HasMusic(BackgroundMusicTypes type, string key)
		{
			return _overrides.ContainsKey(type) && _overrides[type].Any(i => i.Key == key);
		}

		public BackgroundMusicInfo GetCurrentMusic(BackgroundMusicTypes type)
		{
			if (_overrides.ContainsKey(type))
			{
				// The last item has the highest Priority; a list emptied by RemoveMusic gives
				// null, the same as an unknown type.
				return _overrides[type].LastOrDefault();
            }
            return null;
		}

		private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
		{
			// Clearing first makes a load replace, rather than merge with, any entries added
			// before it.
			_overrides.Clear();
			var nested = e.SomeObject.GetNestedRepositories("music");
			foreach (var repo in nested)
			{
				var type = (BackgroundMusicTypes) repo.Get("t", 0);
				var list = new List<BackgroundMusicInfo>(); 
				var nestedList = repo.GetNestedRepositories("m");
				foreach (var nestedInfo in nestedList)
				{
					var info = new BackgroundMusicInfo();
					info.DeSerialize(nestedInfo);
					list.Add(info);
				}
				_overrides.Add(type, list);
            }
        }

		private void HandleSave(object sender, EventArgsGeneric<IDataRepository> e)
		{
			var data = new List<IDataRepository>();
			foreach (var pair in _overrides)
			{
				// Each type becomes its own nested repository holding its entries in list order,
				// so the Priority order survives a save and load.
				var repo = new DataRepository();
				repo.Put("t", (int)pair.Key);
				var list = new List<IDataRepository>();
				foreach (var i in pair.Value)
				{
					var infoRepo = new DataRepository();
					i.Serialize(infoRepo);
					list.Add(infoRepo);
				}
				repo.Put("m", list);
                data.Add(repo);
			}
            e.SomeObject.Put("music", data);
        }
	}
}
