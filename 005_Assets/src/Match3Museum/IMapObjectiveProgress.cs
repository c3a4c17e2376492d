/*
 * Contract for a map objective progress marker that takes a callback and type, a world position
 * and a normalized progress value, and shows or hides its check and progress group.
 */
namespace Match3Museum
{
	using System;
	using UnityEngine;

	public interface IMapObjectiveProgress
    {
        void SetDependencies(Action<string> action, string type);

        void UpdatePosition(Vector3 pos);

        void UpdateProgress(float normilizedProgress);

        void ShowCheck();

        void HideCheck();

        void ShowProgressGroup();

        void HideProgressGroup();
    }
}
