/*
 * Kinds of flowchart command info, with Unknown as 0 and NonValid as a separate last member.
 */
namespace Common {
	public enum FlowchartCommandInfoType {
		Unknown,
		Portrait,
		AddObjective,
		FlyToNewLocation,
		LoadMap,
		LoadCurrentStoryLocation,
		SpawnCharacter,
		RemoveCharacter,
		CharacterCommand,
		ChangeCharacterPosition,
		UpdateIdleAnimationState,
		NonValid
	}
}
