/*
 * Configuration contract exposing the NPC data list as a property.
 */
namespace Match3Museum
{
	using System.Collections.Generic;

    public interface INPCsConfig
    {
        List<NPCData> NPCs { get; }
    }
}
