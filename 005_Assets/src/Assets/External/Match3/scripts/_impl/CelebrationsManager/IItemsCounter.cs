/*
 * Per-tag item counter: Inc takes a guid with the tag, and Changed signals updates.
 */
using System;
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public interface IItemsCounter
    {
        event EventHandler Changed;

        void Inc(Tag tag, string guid);

        int Get(Tag tag);
    }
}
