/*
 * Holds one tutorial step's settings and turns them into a string-keyed dictionary and back.
 * Serialize writes enums as their names and vectors as lists of numbers. DeSerialize reads the
 * same keys, and a key that is absent leaves its field as it is, so reading a partial dictionary
 * onto a step built in code changes only the keys given. The Vector2 anchors go through the
 * Vector3 helpers both ways: z is written as 0 and dropped again on reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Settings of one tutorial step: the text and its panel, the highlighted area and its shape,
    /// the arrow, and which buttons stay usable. Steps are either built in code or read from the
    /// tutorial config; vectors are kept there as lists of numbers.
    /// </summary>
    [Serializable]
    public class TutorialStepData : IDataSerializable
    {
        public TutorialSteps step;
        public int playerLevel;

        public string stepText;
        public List<string> stepTextParams = new List<string>();
        public string PrefabOverride;
        public Vector3 tutorPanelPos;
        /// <summary>
        /// Both anchors start at the centre, (0.5, 0.5). They are written as three numbers because
        /// ToList takes a Vector3.
        /// </summary>
        public Vector2 tutorPanelAnchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 tutorPanelAnchorMax = new Vector2(0.5f, 0.5f);

        public TypeOfShape TypeOfShape = TypeOfShape.Circle;
        public Vector3 areaScale;
        public Vector3 areaOffset;

        public bool useArrow;
        public bool autoPos;
        public Vector3 arrowOffset;
        public float angle;

        public bool allowInput;
        public bool isCloseWindowByTap;
        /// <summary>
        /// This is the one flag that starts as true, so a config that leaves it out still locks
        /// touches.
        /// </summary>
        public bool LockInteractiveTouches = true;
        public bool AllowMapDrag;
        public TutorialButtonInfo EnabledButton;
        public List<TutorialButtonInfo> AdditionalEnabledButtons = new List<TutorialButtonInfo>();

        public Dictionary<string, object> Serialize()
        {
            // Each key is the field's own name, and DeSerialize reads the same strings. A key
            // renamed on one side only is silently skipped on reading.
            var data = new Dictionary<string, object>
            {
                { "step", step.ToString() },
                { "playerLevel", playerLevel },
                { "stepText", stepText },
                { "stepTextParams", stepTextParams.Select(p => (object) p).ToList() },
                { "PrefabOverride", PrefabOverride },
                { "tutorPanelPos", ToList(tutorPanelPos) },
                { "tutorPanelAnchorMin", ToList(tutorPanelAnchorMin) },
                { "tutorPanelAnchorMax", ToList(tutorPanelAnchorMax) },
                { "TypeOfShape", TypeOfShape.ToString() },
                { "areaScale", ToList(areaScale) },
                { "areaOffset", ToList(areaOffset) },
                { "useArrow", useArrow },
                { "autoPos", autoPos },
                { "arrowOffset", ToList(arrowOffset) },
                { "angle", angle },
                { "allowInput", allowInput },
                { "isCloseWindowByTap", isCloseWindowByTap },
                { "LockInteractiveTouches", LockInteractiveTouches },
                { "AllowMapDrag", AllowMapDrag }
            };
            // The key is written only when a button is set. Reading a dictionary without it keeps
            // whatever EnabledButton already holds.
            if (EnabledButton != null)
            {
                data.Add("EnabledButton", EnabledButton.Serialize());
            }
            ParseUtils.SerializeArray("AdditionalEnabledButtons", data, AdditionalEnabledButtons);
            return data;
        }

        /// <summary>
        /// Missing keys keep the current values.
        /// </summary>
        public void DeSerialize(Dictionary<string, object> dic)
        {
            step = ParseUtils.ParseEnum("step", dic, step);
            playerLevel = ParseUtils.Parse("playerLevel", dic, playerLevel);
            stepText = ParseUtils.Parse("stepText", dic, stepText);
            stepTextParams = ParseUtils.ParseList("stepTextParams", dic, stepTextParams);
            PrefabOverride = ParseUtils.Parse("PrefabOverride", dic, PrefabOverride);
            tutorPanelPos = ParseVector3("tutorPanelPos", dic, tutorPanelPos);
            tutorPanelAnchorMin = ParseVector3("tutorPanelAnchorMin", dic, tutorPanelAnchorMin);
            tutorPanelAnchorMax = ParseVector3("tutorPanelAnchorMax", dic, tutorPanelAnchorMax);
            TypeOfShape = ParseUtils.ParseEnum("TypeOfShape", dic, TypeOfShape);
            areaScale = ParseVector3("areaScale", dic, areaScale);
            areaOffset = ParseVector3("areaOffset", dic, areaOffset);
            useArrow = ParseUtils.Parse("useArrow", dic, useArrow);
            autoPos = ParseUtils.Parse("autoPos", dic, autoPos);
            arrowOffset = ParseVector3("arrowOffset", dic, arrowOffset);
            angle = ParseUtils.Parse("angle", dic, angle);
            allowInput = ParseUtils.Parse("allowInput", dic, allowInput);
            isCloseWindowByTap = ParseUtils.Parse("isCloseWindowByTap", dic, isCloseWindowByTap);
            LockInteractiveTouches = ParseUtils.Parse("LockInteractiveTouches", dic, LockInteractiveTouches);
            AllowMapDrag = ParseUtils.Parse("AllowMapDrag", dic, AllowMapDrag);
            // With a null default, an absent key gives null and EnabledButton is not cleared.
            var enabledButton = ParseUtils.Parse("EnabledButton", dic, (Dictionary<string, object>) null);
            if (enabledButton != null)
            {
                // A new instance is filled here, so nested keys that are absent take
                // TutorialButtonInfo's defaults rather than the previous button's values.
                EnabledButton = new TutorialButtonInfo();
                EnabledButton.DeSerialize(enabledButton);
            }
            // The list is replaced only when the key exists; otherwise the current list, empty by
            // default, stays.
            if (dic.ContainsKey("AdditionalEnabledButtons"))
            {
                AdditionalEnabledButtons = ParseUtils.ParseSerializeArray<TutorialButtonInfo>("AdditionalEnabledButtons", dic);
            }
        }

        /// <summary>
        /// Vector2 arguments arrive with z set to 0. For example, the centre anchor is written as
        /// [0.5, 0.5, 0].
        /// </summary>
        private static List<object> ToList(Vector3 vector)
        {
            return new List<object> { vector.x, vector.y, vector.z };
        }

        /// <summary>
        /// Reads two or three numbers; anything else keeps the default.
        /// </summary>
        private static Vector3 ParseVector3(string key, Dictionary<string, object> dic, Vector3 defaultValue)
        {
            // An absent key gives an empty list, so the count is 0 and the default comes back.
            // Examples: [1, 2] gives (1, 2, 0), [1, 2, 3] gives (1, 2, 3), and [1] or four numbers
            // keep the default.
            var list = ParseUtils.ParseList(key, dic, new List<float>());
            if (list.Count == 2)
            {
                return new Vector3(list[0], list[1], 0f);
            }
            return list.Count == 3 ? new Vector3(list[0], list[1], list[2]) : defaultValue;
        }
    }
}
