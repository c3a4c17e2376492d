// Stand-in for PolyNav's PolyNavAgent (a Unity asset for 2D navigation, outside code, not rebuilt): the agent component characters carry; nothing navigates with it here.
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
}
