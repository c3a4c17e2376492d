using System;
using System.Collections.Generic;
using System.Linq;

namespace Match3Museum
{
    /// <summary>
    /// Holds a chain of checks where only a prefix is subscribed: checks are subscribed up to and
    /// including the first one that fails. PassedStateChanged is raised only when the overall
    /// result flips.
    /// </summary>
    public class BaseChecksStorage : IBaseChecksStorage
    {
        public event EventHandler PassedStateChanged;

        private List<CheckBase> _checksList;

        /// <summary>
        /// Maps each check's index to the check while it is subscribed, or null while it is not.
        /// Its Count always equals the number of checks built in the constructor.
        /// </summary>
        private readonly Dictionary<int, CheckBase> _currentChecksListDictionary = new Dictionary<int, CheckBase>();

        public bool IsPassed => _checksList.All(t => t.Passed());

        private bool _isPassed;
        private string _id;

        public BaseChecksStorage(string id, ICheckDataFactory checkDataFactory, List<CheckData> checkDataList)
        {
            _id = id;
            List<CheckBase> checkBases = new List<CheckBase>();
            foreach (CheckData checkData in checkDataList)
            {
                CheckBase check = checkDataFactory.CreateCheck(checkData);
                // The factory may return null for check data it cannot build. Such entries are
                // skipped, so the indexes here follow the built checks, not the raw data list.
                if (check != null)
                {
                    checkBases.Add(check);   
                }
            }

            _checksList = checkBases;

            for (int i = 0; i < _checksList.Count; i++)
            {
                _currentChecksListDictionary.Add(i, null);
            }
        }

        /// <summary>
        /// With no checks, All in Subscribe returns true, so an offer with an empty check list
        /// counts as passed as soon as it subscribes.
        /// </summary>
        public bool HasConditions => _checksList.Any();

        public void Subscribe()
        {
            foreach (CheckBase check in _checksList)
            {
                check.Subscribe();
                check.Changed += CheckOnChanged;

                // IndexOf finds the first equal item, which is correct only while no check
                // instance appears twice in the list.
                int index = _checksList.IndexOf(check);
                _currentChecksListDictionary[index] = check;

                if (!check.Passed())
                {
                    break;
                }
            }

            // This evaluates every check, including ones left unsubscribed after the break above.
            CheckIsPassed(_checksList.All(t => t.Passed()));
        }

        private void CheckOnChanged(object sender, EventArgs eventArgs)
        {
            bool canExecute = true;

            int index = 0;
            for (; index < _currentChecksListDictionary.Count; index++)
            {
                CheckBase check = _currentChecksListDictionary[index];
                // Checks are walked in order, and any unsubscribed ones are subscribed lazily
                // until the first check that fails.
                if (check != null && !check.Passed())
                {
                    canExecute = false;
                    break;
                }

                if (check == null)
                {
                    check = _checksList[index];

                    check.Subscribe();
                    check.Changed += CheckOnChanged;

                    _currentChecksListDictionary[index] = check;

                    if (!check.Passed())
                    {
                        canExecute = false;
                        break;
                    }
                }
            }

            // This skips the check that failed, which stays subscribed so its next change is
            // heard. Everything after it is unsubscribed. If the loop ended without failing, the
            // index is already past the end and nothing is removed.
            index++;

            for (; index < _currentChecksListDictionary.Count; index++)
            {
                if (_currentChecksListDictionary[index] != null)
                {
                    CheckBase check = _currentChecksListDictionary[index];
                    check.Changed -= CheckOnChanged;
                    check.Unsubscribe();
                    _currentChecksListDictionary[index] = null;
                }
            }

            CheckIsPassed(canExecute);
        }

        private void CheckIsPassed(bool canExecute)
        {
            bool isPassed = canExecute;

            if (_isPassed != isPassed)
            {
                _isPassed = isPassed;
                OnPassedStateChanged();
            }
        }

        private void OnPassedStateChanged()
        {
            PassedStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Unsubscribe()
        {
            Clear();
        }

        private void Clear()
        {
            foreach (CheckBase check in _checksList)
            {
                check.Changed -= CheckOnChanged;
                check.Unsubscribe();
            }
            // After clearing, the storage holds no checks and IsPassed becomes true. For this
            // reason the manager replaces a storage instead of subscribing it again.
            _checksList.Clear();
        }
    }
}
