/*
 * Contract for a currency-item multiplier that is activated and deactivated explicitly and
 * configured from a string-keyed dictionary. CheckConditions decides eligibility from an hour
 * count and a count of done tasks.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public interface INewYearSnowflakesMultiplier
    {
        event EventHandler Activated;

        bool IsActive { get; }

        CurrencyItemType CurrencyItem { get; }

        bool CheckConditions(int hours, int doneTasksAmount);

        void Activate();

        void SetParams(Dictionary<string, object> paramsDictionary);

        void Deactivate();
    }
}
