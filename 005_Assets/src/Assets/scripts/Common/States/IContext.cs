/*
 * Describes a typed key-value store that raises Changed, can be cleared, and can be serialized to
 * a repository through ISerializableToRepository.
 */
using System;

namespace Assets.scripts.Common.States {
	public interface IContext : ISerializableToRepository {
		event EventHandler Changed;

		void Clear();

		void Set(string key, string value);
		void Set(string key, int value);
		void Set(string key, bool value);
		void Set(string key, float value);

		/// <summary>
		/// The overload is picked by the type of the default argument, so Get(key, 0) reads an int
		/// and Get(key, 0f) reads a float.
		/// </summary>
		string Get(string key, string defaultValue);
		int Get(string key, int defaultValue);
		bool Get(string key, bool defaultValue);
		float Get(string key, float defaultValue);
	}
}
