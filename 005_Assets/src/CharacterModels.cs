/*
 * Looks up character models by name through a dictionary that is built lazily from the serialized
 * array on first use.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CharacterModels : ScriptableObject, ICharacterModels
{
	[SerializeField]
	public List<CharacterModel> array = new List<CharacterModel>();

	private Dictionary<string, CharacterModel> _charactersData = new Dictionary<string, CharacterModel>();

	public CharacterModel GetModelByName(string name)
	{
		// An empty dictionary doubles as the not-yet-built flag, so an empty array re-runs Init on
		// every call. A duplicate characterName makes Init throw on Add, and an unknown name
		// returns null.
		if (_charactersData.Count == 0)
		{
			Init();
		}
		if (_charactersData.ContainsKey(name))
		{
			return _charactersData[name];
		}
		return null;
	}

	private void Init()
	{
		_charactersData.Clear();
		foreach (CharacterModel item in array)
		{
			_charactersData.Add(item.characterName, item);
		}
	}
}
