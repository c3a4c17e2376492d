/*
 * Empty behaviour marking a game object as implementing ITestMap.
 */
using UnityEngine;

public class TestMap : MonoBehaviour, ITestMap
{
}
