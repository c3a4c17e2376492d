/*
 * Declares a config that lists the awarded Match3 ItemType values.
 */
using System.Collections.Generic;
using Match3;

namespace Match3Museum
{
    public interface IHalloweenM3MechanicsConfig
    {
        List<ItemType> AwardedItemTypes { get; }
    }
}
