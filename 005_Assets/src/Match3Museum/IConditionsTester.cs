/*
 * Declares a tester in which CheckData is added under a string id and later checked by that same
 * id.
 */
using System;

namespace Match3Museum
{
    public interface IConditionsTester 
    {
        void AddCondition(String id, CheckData checkData);
        void CheckCondition(String id);
    }
}
