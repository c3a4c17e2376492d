/*
 * Describes the celebrations manager. It exposes the full list of celebrations and the active
 * subset, a timer for each celebration, forced activation and stopping by type and subtype, and a
 * typed lookup. Its events announce that the config has arrived, that the active list has changed,
 * and analytics start and stop, where the stop event also carries a completion reason and a float.
 */
using Common;
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;

namespace Assets.scripts.Common.States {
	public interface IImprovedCelebrationsManager {
		event EventHandler<EventArgsGeneric<Assets.External.Match3.scripts._impl.CelebrationsManager.CelebrationTypeInfo>> AnalyticsCelebrationStarted;
		event EventHandler<EventArgsGeneric<Assets.External.Match3.scripts._impl.CelebrationsManager.CelebrationTypeInfo, ComplexTimerCompletionReasons, float>> AnalyticsCelebrationStopped;
		event EventHandler ConfigReceived;
		event EventHandler<EventArgsGeneric<List<IImprovedCelebration>>> ActiveCelebrationsChanged;

		bool IsConfigReceived { get; }
		List<IImprovedCelebration> Celebrations { get; }
		List<IImprovedCelebration> ActiveCelebrations { get; }

		IComplexTimer GetCelebrationTimer(IImprovedCelebration celebration);
		void ForceActivate(CelebrationType type, string subType);
		void ForceStop(CelebrationType type, string subType);
		void RestoreCelebrationStates();
		/// <summary>
		/// The constraint on T lets callers get back a concrete celebration type without a cast;
		/// the subtype argument defaults to null when left out.
		/// </summary>
		T GetCelebration<T>(CelebrationType celebrationType, string optionalSubType = null) where T : IImprovedCelebration;
	}
}
