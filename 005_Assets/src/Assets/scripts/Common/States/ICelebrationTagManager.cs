/*
 * Stores Tag values under a pair of keys, a celebration type info and a tag name. Callers can add,
 * remove, test for presence and look up each stored Tag.
 */
using Common;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Assets.scripts.Common.States {
	public interface ICelebrationTagManager {
		void AddTag(CelebrationTypeInfo celebrationTypeInfo, Match3.TagNames names, Tag tag);
		void RemoveTag(CelebrationTypeInfo celebrationTypeInfo, Match3.TagNames name);
		bool HasTag(CelebrationTypeInfo celebrationTypeInfo, Match3.TagNames names);
		Tag GetTag(CelebrationTypeInfo celebrationTypeInfo, Match3.TagNames names);
	}
}
