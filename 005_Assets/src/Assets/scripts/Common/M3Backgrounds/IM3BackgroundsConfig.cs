/*
 * Returns the background names configured for a Tag.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.M3Backgrounds
{
    public interface IM3BackgroundsConfig
    {
        List<String> GetBackgroundsByTag(Tag tag);
    }
}
