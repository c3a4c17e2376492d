/*
 * Wraps one CheckData in a BaseChecksStorage created through the pool manager, and turns it into a
 * scenario condition. Between StartListen and StopListen, each PassedStateChanged event from the
 * storage refreshes CanExecute. CanExecute copies the storage's IsPassed value.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;
using Fungus;
using Match3Museum;
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Scenarios.Global
{
    public class CheckBaseAdapterScenarioCondition : ScenarioCondition
    {
        private readonly IPoolManager _poolManager;

        private readonly string _name;
        private readonly string _valueType;
        private readonly CompareOperator _compareOperator;
        private readonly object _value;
        private readonly string _selection;

        private BaseChecksStorage _baseChecksStorage;

        public CheckBaseAdapterScenarioCondition(IPoolManager poolManager, CheckData checkData)
        {
            _poolManager = poolManager;

            // The storage is built once here, with a label string and a one-element list. It is
            // reused across every StartListen and StopListen cycle.
            _baseChecksStorage = _poolManager.Create<BaseChecksStorage>(new object[] { "CheckBaseAdapterScenarioCondition", new List<CheckData>() { checkData } });
        }

        public override void StartListen()
        {
            // The handler is attached before Subscribe, so a state change raised while subscribing
            // still reaches CheckExecuteStatus.
            _baseChecksStorage.PassedStateChanged += BaseChecksStorageOnPassedStateChanged;
            _baseChecksStorage.Subscribe();
            base.StartListen();
        }

        private void BaseChecksStorageOnPassedStateChanged(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _baseChecksStorage.PassedStateChanged -= BaseChecksStorageOnPassedStateChanged;
            _baseChecksStorage.Unsubscribe();
        }

        protected override void CheckExecuteStatus()
        {
            // No logic of its own: the result is whatever the wrapped storage reports as passed.
            CanExecute = _baseChecksStorage.IsPassed;
        }
    }
}
