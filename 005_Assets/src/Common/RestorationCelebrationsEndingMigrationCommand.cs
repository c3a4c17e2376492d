/*
 * Repairs saved interactive objects for restoration celebrations that have run to completion. For
 * each listed celebration that was launched at least once and whose saved state is Finished, its
 * listed objects get their target visibility, and shown objects get their saved level back. Do
 * first rebuilds the "interactives_optimized" section per map, dropping entries unknown to the
 * interactives config or configured for another map. It then applies the visibility table and
 * writes the rebuilt section in place of the old one. IsMigrationNeeded applies the same launch
 * and state gates to a flattened list and reports whether any listed object's visibility differs
 * from its target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Match3Museum;

namespace Common
{
	public class RestorationCelebrationsEndingMigrationCommand : ISaveMigrationCommand
	{
		private readonly IInteractivesConfig _interactivesConfig;

		/// <summary>
		/// Keyed by the celebration's main object. Each inner map gives the isVisible value its
		/// objects must end with: false for the ones to hide, true for the ones to show.
		/// </summary>
		private readonly Dictionary<InteractiveObjectsNames, Dictionary<InteractiveObjectsNames, bool>>
			_endedCelebrations =
				new Dictionary<InteractiveObjectsNames, Dictionary<InteractiveObjectsNames, bool>>
				{
					{
						InteractiveObjectsNames.museum_egypt_mural,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_mural_event_start, false},
							{InteractiveObjectsNames.museum_egypt_mural_event_spills, false},
							{InteractiveObjectsNames.museum_egypt_mural, true}
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_cat,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_cat_event_start, false},
							{InteractiveObjectsNames.museum_egypt_cat_event_borken, false},
							{InteractiveObjectsNames.museum_egypt_cat, true},
							{InteractiveObjectsNames.museum_egypt_cat_shadowbox, true},
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_nefertiti,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_nefertiti_event_start, false},
							{InteractiveObjectsNames.museum_egypt_nefertiti, true},
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_anubis,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_anubis_event_start, false},
							{InteractiveObjectsNames.museum_egypt_anubis_event_sectant_note, false},
							{InteractiveObjectsNames.museum_egypt_anubis_event_restoration_label, false},
							{InteractiveObjectsNames.museum_egypt_anubis, true},
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_sarcophagus,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_sarcophagus_event_start, false},
							{InteractiveObjectsNames.museum_egypt_sarcophagus, true},
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_sphinx,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_sphinx_event_start, false},
							{InteractiveObjectsNames.museum_egypt_sphinx_event_cracked_sobek, false},
							{InteractiveObjectsNames.museum_egypt_sphinx_event_covered, false},
							{InteractiveObjectsNames.museum_egypt_sphinx, true},
						}
					},
					{
						InteractiveObjectsNames.museum_egypt_vessels,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_egypt_vessels_event_start, false},
							{InteractiveObjectsNames.museum_egypt_vessels, true},
						}
					},
					{
						InteractiveObjectsNames.museum_lobby_couch,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.museum_lobby_couch_close, false},
							{InteractiveObjectsNames.museum_lobby_couch_old, false},
							{InteractiveObjectsNames.museum_lobby_couch, true},
						}
					},
					{
						InteractiveObjectsNames.museum_lobby_thinker,
						new Dictionary<InteractiveObjectsNames, bool>
						{
							{InteractiveObjectsNames.posevent_poseidon_start, false},
							{InteractiveObjectsNames.museum_lobby_thinker, true},
						}
					},
				};

		public RestorationCelebrationsEndingMigrationCommand(IInteractivesConfig interactivesConfig)
		{
			_interactivesConfig = interactivesConfig;
		}

		public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

		public void Do(Dictionary<string, object> save)
		{
			IDataRepository repo = new DataRepository();
			repo.SetRawDictionary(save);

			// Both maps are seeded with empty dictionaries, so they appear in the rewritten
			// section even when the save has no entry for them. Map keys found in the save are
			// added or replaced below.
			var interactiveObjectsData = new Dictionary<string, Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>>
			{
				{MapNames.egypt.ToString(), new Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>()},
				{MapNames.general_museum.ToString(), new Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>()}
			};

			var interactivesDictionary = repo.GetNestedRepository("interactives_optimized").GetRawDictionary();

			foreach (var mapKeyData in interactivesDictionary)
			{
				var interactivesDict = new Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>();
				// The whole section is wrapped as a repository on each pass, only to read the
				// array stored under the current map key.
				var tempList = DataRepositoryUtils.ToRepository(interactivesDictionary).GetArray<PlayerInteractiveObjectData>(mapKeyData.Key);

				// An entry survives only if the interactives config knows its name and places it
				// on this map. For example, an object saved under egypt but configured for
				// general_museum is dropped from the egypt list.
				tempList.RemoveAll(t =>
				{
					var interactiveData = _interactivesConfig.AllData.
						FirstOrDefault(i => i.nameInteractive == t.name);

					if (interactiveData == null)
					{
						return true;
					}

					return interactiveData.MapName.ToString() != mapKeyData.Key;
				});

				foreach (var interactive in tempList)
				{
					if (interactive.name == InteractiveObjectsNames.none)
					{
						continue;
					}

					// Objects are keyed by name, so two surviving entries with the same name in
					// one map would make Dictionary.Add throw.
					interactivesDict.Add(interactive.name, interactive);
				}

				interactiveObjectsData[mapKeyData.Key] = interactivesDict;
			}

			var countOfLaunches = repo.GetArray<CelebrationLaunchesCounter>("launches_counters");

			foreach (var event_id in _endedCelebrations.Keys)
			{
				// Concatenating the enum uses its name. So museum_egypt_cat gives the counter tag
				// museum_egypt_cat_restoration and the state key
				// museum_egypt_cat_restoration_celebration_state.
				var eventId = event_id + "_restoration";
				var repoState = repo.GetNestedRepository(eventId + "_celebration_state");

				var celebrationCounter = countOfLaunches
					.FirstOrDefault(c => c.Tag.Value == eventId);

				// Celebrations with no counter, or a counter at zero, were never launched and are
				// left alone.
				if (celebrationCounter == null || celebrationCounter.GetCount() == 0)
				{
					continue;
				}

				// A missing state reads as Inactive, so only saves that record Finished are
				// changed.
				var currentState = repoState.GetEnum("current_state", CelebrationStates.Inactive);

				if (currentState != CelebrationStates.Finished)
				{
					continue;
				}
				
				foreach (var interactice_state in _endedCelebrations[event_id])
				{
					// Every map is searched, so an object with the listed name is updated wherever
					// it is stored.
					foreach (var mapKey in interactiveObjectsData)
					{
						foreach (var playerInteractiveObjectDataPair in mapKey.Value)
						{
							if (playerInteractiveObjectDataPair.Value.name == interactice_state.Key)
							{
								playerInteractiveObjectDataPair.Value.isVisible = interactice_state.Value;

								// Only objects being shown get their level restored, and only when
								// SavedLevel is positive. Hidden objects keep their current level.
								if (interactice_state.Value && playerInteractiveObjectDataPair.Value.SavedLevel > 0)
								{
									playerInteractiveObjectDataPair.Value.currentLevel = playerInteractiveObjectDataPair.Value.SavedLevel;
								}
							}
						}
					}
				}
			}

			// The section is rebuilt from the filtered per-map dictionaries, so entries dropped
			// earlier are not written back.
			IDataRepository repoInteractives = new DataRepository();

			foreach (var mapKeyData in interactiveObjectsData)
			{
				repoInteractives.Put(mapKeyData.Key, mapKeyData.Value.Values);
			}

			repo.Remove("interactives_optimized");
			repo.Put("interactives_optimized", repoInteractives);

			OnDone(new EventArgsGeneric<Dictionary<string, object>>(repo.GetRawDictionary()));
		}

		/// <summary>
		/// Uses the same launch-count and Finished gates as Do, so after Do has set every listed
		/// object to its target, this check finds nothing left to change.
		/// </summary>
		public bool IsMigrationNeeded(Dictionary<string, object> save)
		{
			IDataRepository repo = new DataRepository();
			repo.SetRawDictionary(save);

			var dicAll = repo.GetNestedRepository("interactives_optimized").GetRawDictionary();
			var allInteractives = GetAllInteractives(dicAll);
			var countOfLaunches = repo.GetArray<CelebrationLaunchesCounter>("launches_counters");

			foreach (var event_id in _endedCelebrations.Keys)
			{
				var eventId = event_id + "_restoration";
				var repoState = repo.GetNestedRepository(eventId + "_celebration_state");

				var celebrationCounter = countOfLaunches
					.FirstOrDefault(c => c.Tag.Value == eventId);

				if (celebrationCounter == null || celebrationCounter.GetCount() == 0)
				{
					continue;
				}

				var currentState = repoState.GetEnum("current_state", CelebrationStates.Inactive);

				if (currentState != CelebrationStates.Finished)
				{
					continue;
				}

				foreach (var interactivePair in _endedCelebrations[event_id])
				{
					// Only the first object with this name across all maps is compared. An object
					// absent from the save never triggers the migration.
					var item = allInteractives.FirstOrDefault(i => i.name == interactivePair.Key);

					if (item != null && item.isVisible != interactivePair.Value)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Flattens the section into one list using the same config and map filter as Do. It does
		/// not key by name, so duplicates and entries named none are kept.
		/// </summary>
		private List<PlayerInteractiveObjectData> GetAllInteractives(Dictionary<string, object> dicAll)
		{
			List<PlayerInteractiveObjectData> allInteractives = new List<PlayerInteractiveObjectData>();

			foreach (var pair in dicAll)
			{
				var mapKey = pair.Key;
				var repo = DataRepositoryUtils.ToRepository(dicAll);
				var tempList = repo.GetArray<PlayerInteractiveObjectData>(mapKey);

				tempList.RemoveAll(t =>
				{
					var interactiveData = _interactivesConfig.AllData.FirstOrDefault(i => i.nameInteractive ==
						t.name);

					return interactiveData == null ||
						(interactiveData.MapName.ToString() != mapKey);
				});

				allInteractives.AddRange(tempList);
			}

			return allInteractives;
		}

		protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
		{
			var handler = Done;
			if (handler != null) handler(this, e);
		}
	}
}
