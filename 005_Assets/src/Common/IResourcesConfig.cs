/*
 * Exposes every resource item of a resources config as one sequence.
 */
using System.Collections.Generic;

namespace Common
{
    public interface IResourcesConfig
    {
        IEnumerable<ResourceItem> AllItems { get; }
    }
}
