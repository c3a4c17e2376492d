/*
 * Maps each AI goal to its ordered list of actions. GoalActionsData holds one goal with its
 * actions and converts to and from a JSON-style dictionary that stores the enums as ints.
 * GoalActions is a single asset loaded lazily from Resources on the first GetActions call, which
 * indexes its serialized list into a dictionary by goal so later lookups read only that
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Object = System.Object;

[Serializable]
public class GoalActionsData
{
    [SerializeField] 
    public TypeOfGoal goal;
    [SerializeField]
    public List<TypeOfAIAction> actions = new List<TypeOfAIAction>(); 
    
    /// <summary>
    /// Returns a dictionary with the keys goal and actions, the enums stored as ints so that
    /// FromJson can cast them back.
    /// </summary>
    public Object ToJson()
    {
        Dictionary<string, object> root = new Dictionary<string, object>();
        root.Add("goal", (int)goal);
        List<Object> list = new List<Object>();
        foreach (var action in actions)
        {
            list.Add((int)action);
        }
        root.Add("actions", list);
        return root;
    }

    public static GoalActionsData FromJson(Dictionary<string, object> dic)
    {
        GoalActionsData data = new GoalActionsData();
        data.goal = (TypeOfGoal)ParseUtils.Parse("goal", dic, 0);
        List<object> list = ParseUtils.Parse("actions", dic, new List<object>());
        foreach (var obj in list)
        {
            // Each entry is unboxed straight to the action enum, so the parsed entries must be
            // boxed ints.
            data.actions.Add((TypeOfAIAction)obj);
        }
        return data;
    }
}

public class GoalActions : ScriptableObject
{
    private static GoalActions Instance;
    
    [SerializeField]
    public List<GoalActionsData> data = new List<GoalActionsData>();
    
    private Dictionary<TypeOfGoal, GoalActionsData> dic = new Dictionary<TypeOfGoal, GoalActionsData>();

    private static void Init()
    {
        Instance = (GoalActions) Resources.Load("configs/CharactersAI/GoalActions");
        Instance.dic.Clear();
        foreach (var action in Instance.data)
        {
            // When a goal appears twice, the error is logged and the later entry is skipped, so
            // the first entry for that goal wins.
            if (Instance.dic.ContainsKey(action.goal) == false)
            {
                Instance.dic.Add(action.goal, action);
            }
            else
            {
                Debug.LogError("ERROR Duplicate Key " + action.goal);
            }
        }
    }

    internal static List<TypeOfAIAction> GetActions(TypeOfGoal goal)
    {
        if (Instance == null)
        {
            Init();
        }
        if (Instance.dic.ContainsKey(goal))
        {
            // Returns the stored list itself, so a caller that changes it changes the cached data
            // for every later lookup.
            return Instance.dic[goal].actions;
        }
        Debug.LogError("Error key goal not found! " + goal);
        return new List<TypeOfAIAction>();
    }
}
