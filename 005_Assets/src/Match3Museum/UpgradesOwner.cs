/*
 * Implements IUpgradesOwner and declares no members of its own.
 */
using UnityEngine;

namespace Match3Museum
{
    public class UpgradesOwner : IUpgradesOwner
    {
    }
}
