/*
 * Turns a serialized list of tag-name and background-list pairs into a dictionary keyed by Tag
 * when the asset is enabled. Background lookups are then answered from that dictionary.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.M3Backgrounds
{
	[CreateAssetMenu(fileName = "Configs/M3BackgroundsConfig", menuName = "Configs/M3BackgroundsConfig", order = 1)]
	public class M3BackgroundsConfig : ScriptableObject, IM3BackgroundsConfig
	{
		[Serializable]
		private class M3BackroundInner
		{
			[SerializeField]
			private string _tag;
			[SerializeField]
			private List<string> _backgrounds;

			public string TagName
			{
				get
				{
					return _tag;
				}
			}

			public List<string> Backgrounds
			{
				get
				{
					return _backgrounds;
				}
			}
		}

		[SerializeField]
		private List<M3BackroundInner> _serializedBackgrounds = new List<M3BackroundInner>();

		private readonly Dictionary<Tag, List<string>> _backgroundsDictionary = new Dictionary<Tag, List<string>>();

		/// <summary>
		/// Uses Dictionary.Add, so two entries whose Tag keys compare equal make it throw; the
		/// background lists are stored by reference, not copied.
		/// </summary>
		private void OnEnable()
		{
			foreach (var background in _serializedBackgrounds)
			{
				_backgroundsDictionary.Add(new Tag(background.TagName), background.Backgrounds);
			}
		}

		public List<string> GetBackgroundsByTag(Tag tag)
		{
			// An unknown tag returns a new empty list, so callers can iterate without a null
			// check; a known tag returns the stored list itself.
			if (!_backgroundsDictionary.ContainsKey(tag))
			{
				return new List<string>();
			}

			return _backgroundsDictionary[tag];
		}
	}
}
