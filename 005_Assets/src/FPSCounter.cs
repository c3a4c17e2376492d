/*
 * Class implementing IFPSCounter with no members of its own.
 */
using UnityEngine;

public class FPSCounter : IFPSCounter
{
}
