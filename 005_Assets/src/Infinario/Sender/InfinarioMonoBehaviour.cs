/*
 * An empty MonoBehaviour component visible only inside its own assembly.
 */
using UnityEngine;

namespace Infinario.Sender
{
    internal class InfinarioMonoBehaviour : MonoBehaviour
    {
    }
}
