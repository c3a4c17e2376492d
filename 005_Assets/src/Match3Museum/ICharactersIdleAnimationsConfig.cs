using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The idles each character may play while the story rests.
    /// </summary>
    public interface ICharactersIdleAnimationsConfig
    {
        List<IdleAnimationsInfo> GetIdleAnimations(string characterName);
    }
}
