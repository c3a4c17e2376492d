using UnityEngine;

namespace Match3
{
    public interface IItem
    {
        ItemType Type { get; }

        GameObject GameObject { get; }
    }
}
