/*
 * Holds pending scenarios and runs them one at a time. Each added scenario starts listening to its
 * condition. When a condition turns executable or the locker reports a lock change, the queue
 * picks the next scenario, takes it off the list, opens a save transaction, registers itself as a
 * Scenarios lock and starts it. On finish it closes the transaction, drops the lock, remembers the
 * scenario as last finished and tries the next one. Ordering comes from a priority sorter followed
 * by a group sorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Scenarios.Global.Locks;
using Common;
using Common.Scenarios.Global.Sorting;
using Common.Scenarios.Global.Sorting.Groups;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global
{
	public class ScenariosQueue : IScenariosQueue, IScenarioLock
	{
		public event EventHandler<EventArgsGeneric<IScenario>> ScenarioFinished;
		
		private readonly ISaveManager _saveManager;
		private readonly IScenariosLocker _scenariosLocker;
		private readonly IScenarioGroupsHolder _scenarioGroupsHolder;
		private readonly ISorter<IExtendedScenario> _sortingAggregator;

		private List<IExtendedScenario> _scenarios = new List<IExtendedScenario>();
		/// <summary>
		/// Holds at most one scenario, the one that finished last; it steers group-based selection
		/// and sorting.
		/// </summary>
		private readonly List<IExtendedScenario> _finishedScenarios = new List<IExtendedScenario>();
		private readonly ITransactionHolder _saveTransactionHolder = new EmptyTransactionHolder();

		private IExtendedScenario _currentExecutingScenario;

		/// <summary>
		/// Set while ValidateScenariosCondition runs, so flag changes raised during validation do
		/// not start nested validation passes.
		/// </summary>
		private bool _validationInProgress;

		public ScenariosQueue(ISaveManager saveManager, IScenariosLocker scenariosLocker, IScenarioGroupsHolder scenarioGroupsHolder)
		{
			_saveManager = saveManager;
			_scenariosLocker = scenariosLocker;
			_scenarioGroupsHolder = scenarioGroupsHolder;
			
			_scenariosLocker.LockedStateChanged += ScenariosLockerOnLockedStateChanged;
			
			_sortingAggregator = new SortingAggregator<IExtendedScenario>(new List<ISorter<IExtendedScenario>>
			{
				new ScenariosPrioritySorter(),
				new ScenarioGroupsSorter(scenarioGroupsHolder)
			});
		}

		private void ScenariosLockerOnLockedStateChanged(object sender, EventArgsGeneric<ScenarioLockTypes, bool> e)
		{
			TryToExecuteNextScenario();
		}

		public bool HasScenario(ScenarioId id)
		{
			return _scenarios.Any(s => s.Scenario.Id == id);
		}

		public ScenarioId AddScenario(IExtendedScenario scenario)
		{
			// The new scenario is rejected, and null is returned instead of an id, when a queued
			// scenario consumes its hashtag with a strictly higher hashtag priority.
			if (_scenarios.Any(t => t.Scenario.HasConsumableHashtag(scenario.Scenario.ScenarioHashtag) && t.Scenario.HashtagPriority > scenario.Scenario.HashtagPriority))
			{
				return null;
			}
			
			scenario.Condition.StartListen();
			scenario.Condition.ExecuteFlagChanged += HandleConditionStateChanged;
			_scenarios.Add(scenario);
			
			SortScenarios();
			TryToExecuteNextScenario();

			return scenario.Scenario.Id;
		}

		private void SortScenarios()
		{
			// While a scenario executes, the last finished one is sorted together with the queue
			// so the sorters can place items relative to it, and is then taken out again.
			if (_currentExecutingScenario == null)
			{
				_sortingAggregator.Sort(ref _scenarios);
				return;
			}
			
			List<IExtendedScenario> sortingList = new List<IExtendedScenario>(_finishedScenarios);
			sortingList.AddRange(_scenarios);
			
			_sortingAggregator.Sort(ref sortingList);
		
			foreach (IExtendedScenario finishedScenario in _finishedScenarios)
			{
				sortingList.Remove(finishedScenario);
			}
		
			_scenarios = new List<IExtendedScenario>(sortingList);
		}

		public void RemoveScenario(IExtendedScenario scenario)
		{
			while (_scenarios.Contains(scenario))
			{
				_scenarios.Remove(scenario);
				SortScenarios();
			}
		}

		public void RemoveScenario(ScenarioId id)
		{
			if (_scenarios.RemoveAll(s => s.Scenario.Id == id) > 0)
			{
				SortScenarios();
			}
		}

		public void RemoveScenariosOfType(ScenarioType scenarioType)
		{
			if (_scenarios.RemoveAll(s => s.Scenario.ScenarioType == scenarioType) > 0)
			{
				SortScenarios();
			}
		}
		
		public void Clear()
		{
			_scenarios.Clear();
		}

		private void UpdateCurrentScenario(IExtendedScenario scenario)
		{
			_currentExecutingScenario = scenario;
		}

		private void HandleScenarioFinished(object sender, EventArgs e)
		{
			((IScenario)sender).Finished -= HandleScenarioFinished;

			// The current slot is cleared before the lock is removed. Removing the lock can raise
			// LockedStateChanged, whose handler may already start the next scenario; the explicit
			// call below then returns early.
			_finishedScenarios.Clear();
			_finishedScenarios.Add(_currentExecutingScenario);

			UpdateCurrentScenario(null);
			_saveManager.StopTransaction(_saveTransactionHolder);
			_scenariosLocker.RemoveLocker(this);
			
			TryToExecuteNextScenario();
		}

		private void HandleConditionStateChanged(object sender, EventArgsGeneric<bool> e)
		{
			if (_validationInProgress)
			{
				return;
			}
			
			// Only a condition turning executable triggers a pass; a change to false is ignored.
			if (e.SomeObject)
			{
				ValidateScenariosCondition();
				TryToExecuteNextScenario();
			}
		}

		private void ValidateScenariosCondition()
		{
			_validationInProgress = true;
			foreach (IExtendedScenario scenario in _scenarios)
			{
				scenario.Validate();
			}
			_validationInProgress = false;
		}

		private void TryToExecuteNextScenario()
		{
			if (_currentExecutingScenario != null)
			{
				return;
			}

			if (_scenarios.Count == 0)
			{
				return;
			}

			if (_scenariosLocker.IsLockedForType(LockType))
			{
				return;
			}

			// The maximum is taken over all queued scenarios, executable or not. If the
			// top-priority one cannot run, lower ones wait too: with two scenarios where only the
			// lower-priority one can execute, nothing is selected.
			var maxPriority = _scenarios.Max(s => s.Priority);

			IExtendedScenario selectedScenario = null;
			IExtendedScenario lastFinishedScenario = _finishedScenarios.LastOrDefault();
			if (lastFinishedScenario == null)
			{
				selectedScenario = _scenarios.FirstOrDefault(s => s.Condition.CanExecute && s.Priority == maxPriority);
			}
			else
			{
				// After a grouped scenario finishes, the first executable queued member of the
				// same group wins regardless of priority. Groups are compared by reference, which
				// matches because the holder returns its stored instances. For example, once
				// start_celebration_JurassicHall finishes, jurassic_hall_2018_tutorial runs next
				// if it can execute.
				ScenariosGroup group = _scenarioGroupsHolder.FindGroundForId(lastFinishedScenario.Scenario.Id);
				if (group != null)
				{
					selectedScenario = _scenarios.FirstOrDefault(s => (object)_scenarioGroupsHolder.FindGroundForId(s.Scenario.Id) == group && s.Condition.CanExecute);
					if (selectedScenario == null)
					{
						selectedScenario = _scenarios.FirstOrDefault(s => s.Condition.CanExecute && s.Priority == maxPriority);
					}
				}
				else
				{
					selectedScenario = _scenarios.FirstOrDefault(s => s.Condition.CanExecute && s.Priority == maxPriority);
				}
			}

			if (selectedScenario == null)
			{
				return;
			}
			
			selectedScenario.Scenario.Finished += HandleScenarioFinished;
			selectedScenario.Condition.ExecuteFlagChanged -= HandleConditionStateChanged;
			selectedScenario.Condition.StopListen();
			// The current slot is set before AddLocker because adding the lock raises
			// LockedStateChanged, which re-enters TryToExecuteNextScenario; that call then returns
			// at once.
			UpdateCurrentScenario(selectedScenario);
			
			_scenarios.Remove(selectedScenario);
			
			_saveManager.StartTransaction(_saveTransactionHolder);
			
			_scenariosLocker.AddLocker(this);
			
			_currentExecutingScenario.Scenario.Finished += ScenarioOnFinished;
			// Both finish handlers are attached before Start, so a scenario that finishes inside
			// Start is still handled.
			_currentExecutingScenario.Scenario.Start(0);
		}

		private void ScenarioOnFinished(object sender, EventArgs eventArgs)
		{
			IScenario scenario = sender as IScenario;
			
			scenario.Finished -= ScenarioOnFinished;
			OnScenarioFinished(scenario);
		}

		public ScenarioLockTypes LockType => ScenarioLockTypes.Scenarios;
		
		private void OnScenarioFinished(IScenario scenario)
		{
			EventHandler<EventArgsGeneric<IScenario>> handler = ScenarioFinished;
			if (handler != null) handler(this, new EventArgsGeneric<IScenario>(scenario));
		}
	}
}
