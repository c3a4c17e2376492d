/*
 * Loads every listed block up front, right after the base constructor has created the hidden
 * parent object.
 */
using System.Collections.Generic;

namespace Assets.scripts._ipml.Flowchart.Loader
{
    public class EditorBlocksLoader : BaseBlocksLoader
    {
        public EditorBlocksLoader(Fungus.Flowchart flowchart, List<string> allBlockNames) : base(flowchart, allBlockNames)
        {
            foreach (var blockName in allBlockNames)
            {
                LoadBlock(blockName);
            }
        }
    }
}
