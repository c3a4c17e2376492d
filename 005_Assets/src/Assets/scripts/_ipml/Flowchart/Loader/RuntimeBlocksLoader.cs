/*
 * Adds nothing to BaseBlocksLoader; it passes the flowchart and block name list to the base
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using Fungus;

namespace Assets.scripts._ipml.Flowchart.Loader
{
    public class RuntimeBlocksLoader : BaseBlocksLoader
    {
        public RuntimeBlocksLoader(Fungus.Flowchart flowchart, List<string> allBlockNames) : base(flowchart, allBlockNames)
        {
        }
    }
}
