/*
 * Lists every mask ID and, for one ID, the mask names under it.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery.Configs
{
    public interface IMasksConfig
    {
        List<string> GetAllIDs();
        List<string> GetMasksNamesByID(string iD);
    }
}
