/*
 * Manager contract returning the NPC data list and a separate list of unlocked flags.
 */
namespace Match3Museum
{
	using System.Collections.Generic;

	public interface INPCsManager
    {
        List<NPCData> GetNPCs();

        List<bool> GetUnlocked();
    }
}
