/*
 * Stores typed values under string keys in one Dictionary<string, object>, so objects can
 * serialize into it and read themselves back. Put overloads turn each value into a plain form:
 * numbers, strings, object lists, two-element arrays for vectors, and nested dictionaries for
 * sub-repositories. They insert with Dictionary.Add, so writing an existing key throws
 * ArgumentException; Override is the one write that replaces. Get overloads read through
 * ParseUtils with a caller default. Nested data passes through GetRawDictionary and
 * SetRawDictionary, which hand over the dictionary reference itself, not a copy.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.scripts.Common;
using Common;
using Vector2 = UnityEngine.Vector2;
using Vector2Int = UnityEngine.Vector2Int;

namespace Match3Museum
{
	public class DataRepository : IDataRepository
	{
		private Dictionary<string, object> _dictionary = new Dictionary<string, object>();

		public DataRepository()
		{
		}

		/// <summary>
		/// Swaps in a fresh dictionary instead of clearing it, so a dictionary handed out earlier
		/// by GetRawDictionary keeps its old contents.
		/// </summary>
		public void Reset()
		{
			_dictionary = new Dictionary<string, object>();
		}

		public Dictionary<string, object> GetRawDictionary()
		{
			return _dictionary;
		}

		/// <summary>
		/// Adopts the caller's dictionary by reference, so later Puts here also change the caller's
		/// object.
		/// </summary>
		public void SetRawDictionary(Dictionary<string, object> dictionary)
		{
			_dictionary = dictionary;
		}

		public IEnumerable<string> Keys => _dictionary.Keys;

		public float Get(string key, float defaultValue)
		{
			return ParseUtils.Parse(key, _dictionary, defaultValue);
		}

		public int Get(string key, int defaultValue)
		{
			return ParseUtils.Parse(key, _dictionary, defaultValue);
		}

		public long Get(string key, long defaultValue)
		{
			return ParseUtils.Parse(key, _dictionary, defaultValue);
		}

		public void Put(string key, int value)
		{
			_dictionary.Add(key, value);
		}

		public void Put(string key, float value)
		{
			_dictionary.Add(key, value);
		}

		public void Put(string key, long value)
		{
			_dictionary.Add(key, value);
		}

		public void Put(string key, DateTime value)
		{
			// Writes the value's own clock fields without converting to UTC, with one fractional
			// digit (tenths of a second) and a literal Z appended.
			_dictionary.Add(key, value.ToString("yyyy-MM-ddTHH:mm:ss.fZ"));
		}

		public string Get(string key, string defaultValue)
		{
			return ParseUtils.Parse(key, _dictionary, defaultValue);
		}

		/// <summary>
		/// Wraps the nested dictionary under key, or an empty one, in a new repository over the
		/// same object ParseUtils returns.
		/// </summary>
		public IDataRepository GetNestedRepository(string key)
		{
			var repo = new DataRepository();
			var dictionary =
				ParseUtils.Parse(key, _dictionary, new Dictionary<string, object>());
			repo.SetRawDictionary(dictionary);
			return repo;
		}

		public void Put(string key, IDataRepository repository)
		{
			// Embeds the other repository's raw dictionary rather than copying entries, so
			// GetNestedRepository can read it back as a sub-repository.
			_dictionary.Add(key, repository.GetRawDictionary());
		}

		public List<IDataRepository> GetNestedRepositories(string key)
		{
			var list = ParseUtils.ParseList(key, _dictionary, new List<object>());
			return ParseUtils.ParseRepositoriesList(list);
		}


		public void Put(string key, IEnumerable<IDataRepository> value)
		{
			 _dictionary.Add(key, value.Select(v => (object) v.GetRawDictionary()).ToArray());
		}

		public void Put(string key, string value)
		{
			_dictionary.Add(key, value);
		}

		public bool Get(string key, bool defaultValue)
		{
			return ParseUtils.Parse(key, _dictionary, defaultValue);
		}

		public DateTime Get(string key, DateTime defaultValue)
		{
			try
			{
				// Any exception while parsing the stored text ends in the catch, which yields
				// DateTime.MinValue; a successful parse is then converted to UTC.
				var date =
					DateTime.Parse(ParseUtils.Parse(key, _dictionary, string.Empty));
				return date.ToUniversalTime();
			}
			catch (Exception)
			{
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Same parse as the DateTime Get but without ToUniversalTime, so the parsed kind and clock
		/// are returned as they are.
		/// </summary>
		public DateTime GetLocal(string key, DateTime defaultValue)
		{
			try
			{
				return
					DateTime.Parse(ParseUtils.Parse(key, _dictionary, string.Empty));
			}
			catch (Exception)
			{
				return DateTime.MinValue;
			}
		}

		public Vector2 Get(string key, Vector2 defaultValue)
		{
			var list = Get(key, new List<float>());
			// Vectors are stored as two-number lists, for example [1.5, 2] becomes (1.5, 2); any
			// other length yields defaultValue.
			return list.Count == 2 ? new Vector2(list[0], list[1]) : defaultValue;
		}

		public Vector2Int Get(string key, Vector2Int defaultValue)
		{
			var list = Get(key, new List<int>());
			return list.Count == 2 ? new Vector2Int(list[0], list[1]) : defaultValue;
		}

		public void Put(string key, bool value)
		{
			_dictionary.Add(key, value);
		}

		public void Put(string key, Vector2 value)
		{
			// The float array goes to the IEnumerable<float> overload, so it is stored as a
			// List<object> of two floats.
			Put(key, new float[] {value.x, value.y});
		}

		public void Put(string key, Vector2Int value)
		{
			Put(key, new[] {value.x, value.y});
		}

		public void Put(string key, IEnumerable<Vector2> value)
		{
			// Each vector becomes a two-element float array inside an object list, which the
			// List<Vector2> Get reads back pair by pair.
			var list = new List<object>();
			foreach (Vector2 v2 in value)
			{
				list.Add(new float[] {v2.x, v2.y});
			}

			Put(key, list);
		}

		public void Put(string key, IEnumerable<Vector2Int> value)
		{
			var list = new List<object>();
			foreach (var v2 in value)
			{
				list.Add(new[] {v2.x, v2.y});
			}

			Put(key, list);
		}

		public void Put(string key, Dictionary<string, object> value)
		{
			_dictionary.Add(key, value);
		}


		public void Put(string key, ISerializableToRepository value)
		{
			var repository = new DataRepository();
			value.Serialize(repository);
			_dictionary.Add(key, repository.GetRawDictionary());
		}

		public T Get<T>(string key) where T : ISerializableToRepository, new()


		{
			// A new T is always built and deserialized, even when key is absent, in which case it
			// reads from an empty dictionary.
			var component = new T();
			var repository = new DataRepository();
			var dictionary =
				ParseUtils.Parse(key, _dictionary, new Dictionary<string, object>());
			repository.SetRawDictionary(dictionary);
			component.DeSerialize(repository);
			return component;
		}

		public List<T> GetArray<T>(string key) where T : ISerializableToRepository, new()
		{
			var repositories = ParseUtils.ParseRepositoriesList<T>(key, _dictionary);
			return repositories;
		}

		public void Put<T>(string key, IEnumerable<T> value) where T : ISerializableToRepository
		{
			ParseUtils.SerializeRepositoriesList(key, _dictionary, value);
		}

		/// <summary>
		/// Serializes each item into its own sub-dictionary, keyed by keyProvider, then stores the
		/// whole map under key.
		/// </summary>
		public void PutAsDictionary<T>(string key, IEnumerable<T> value, Func<T, string> keyProvider)
			where T : ISerializableToRepository
		{
			var dict = new DataRepository();
			foreach (var itemToSerialize in value)
			{
				var itemRepo = new DataRepository();
				itemToSerialize.Serialize(itemRepo);
				// Two items that map to the same provided key make this Add throw partway through,
				// before anything is stored under key.
				dict.Put(keyProvider(itemToSerialize), itemRepo.GetRawDictionary());
			}

			Put(key, dict.GetRawDictionary());
		}

		public void Put(string key, IEnumerable<float> value)
		{
			_dictionary.Add(key, value.Select(v => (object) v).ToList());
		}

		public List<float> Get(string key, List<float> defaultValue)
		{
			return ParseUtils.ParseList(key, _dictionary, defaultValue);
		}

		public List<bool> Get(string key, List<bool> defaultValue)
		{
			return ParseUtils.ParseList(key, _dictionary, defaultValue);
		}

		public void Put(string key, IEnumerable<int> value)
		{
			_dictionary.Add(key, value.Select(v => (object) v).ToList());
		}

		public List<int> Get(string key, List<int> defaultValue)
		{
			return ParseUtils.ParseList(key, _dictionary, defaultValue);
		}

		public void Put(string key, IEnumerable<string> value)
		{
			_dictionary.Add(key, value.Select(v => (object) v).ToList());
		}

		/// <summary>
		/// Uses the indexer, so unlike the Put overloads it replaces an existing entry instead of
		/// throwing.
		/// </summary>
		public void Override(string key, IEnumerable<string> value)
		{
			_dictionary[key] = value.Select(v => (object) v).ToList();
		}

		public List<string> Get(string key, List<string> defaultValue)
		{
			return ParseUtils.ParseList(key, _dictionary, defaultValue);
		}

		public void Put(string key, IEnumerable<object> value)
		{
			_dictionary.Add(key, value.ToList());
		}

		public List<object> Get(string key, List<object> defaultValue)
		{
			return ParseUtils.ParseList(key, _dictionary, defaultValue);
		}

		public List<Vector2> Get(string key, List<Vector2> defaultValue)
		{
			var list = ParseUtils.ParseList(key, _dictionary, new List<object>());
			var res = new List<Vector2>();
			foreach (var o in list)
			{
				// Entries that do not parse to exactly two numbers are dropped, so a stored
				// [[1,2],[3]] yields only (1,2).
				var vec = ParseUtils.ParseList(o, new List<float>());
				if (vec.Count == 2)
				{
					res.Add(new Vector2(vec[0], vec[1]));
				}
			}

			return res;
		}

		public List<Vector2Int> Get(string key, List<Vector2Int> defaultValue)
		{
			var list = ParseUtils.ParseList(key, _dictionary, new List<object>());
			var res = new List<Vector2Int>();
			foreach (var o in list)
			{
				var vec = ParseUtils.ParseList(o, new List<int>());
				if (vec.Count == 2)
				{
					res.Add(new Vector2Int(vec[0], vec[1]));
				}
			}

			return res;
		}

		public T GetEnum<T>(string key, T defaultValue)
		{
			// The same runtime check guards every enum method here, because C# generics in this
			// code carry no enum constraint.
			if (!typeof(T).IsEnum)
			{
				throw new InvalidCastException();
			}

			return ParseUtils.ParseEnum(key, _dictionary, defaultValue);
		}

		public void PutEnumAsString<T>(string key, T value)
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidCastException();
			}

			Put(key, value.ToString());
		}

		public void PutEnumAsInt<T>(string key, T value)
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidCastException();
			}

			// Stored as its integer value, which GetEnumArray's int-based reading matches.
			Put(key, Convert.ToInt32(value));
		}

		public void PutEnumArrayAsIntArray<T>(string key, IEnumerable<T> value)
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidCastException();
			}

			Put(key, value.Select(v => Convert.ToInt32(v)));
		}

		public List<T> GetEnumArray<T>(string key)
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidCastException();
			}

			var intList = Get(key, new List<int>());
			var list = new List<T>();
			foreach (var i in intList)
			{
				// Integers with no matching enum member are skipped, so the result can be shorter
				// than the stored list.
				if (Enum.IsDefined(typeof(T), i))
				{
					list.Add((T) Enum.Parse(typeof(T), i.ToString()));
				}
			}

			return list;
		}


		public bool HasKey(string key)
		{
			return _dictionary.ContainsKey(key);
		}

		public void Remove(string key)
		{
			// Removing a key that is not present does nothing.
			_dictionary.Remove(key);
		}
	}
}
