/*
 * Selects a goal and takes a callback to run afterwards.
 */
using System;

public interface IGoalSelector
{
    void SelectGoal(Action callback);
}
