/*
 * Declares an abstract goal selector that holds an override goal and an AI model, with subclasses
 * that either override SelectGoal or inherit it.
 */
using System;
using UnityEngine;

public abstract class GoalSelector : IGoalSelector
{
    protected TypeOfGoal overrideFirstGoal;
    protected CharacterModelAI model;
    
    public virtual void SelectGoal(Action callback)
    {
       
    }
}

public class GoalSelectorChance : GoalSelector
{
    public override void SelectGoal(Action callback)
    {
      
    }
}

public class GoalSelectorCourier : GoalSelector
{
    public override void SelectGoal(Action callback)
    {
        
    }
}

public class GoalSelectorGardener : GoalSelector
{
  
}

public class GoalSelectorJanitor : GoalSelector
{
   
}
