/*
 * A MonoBehaviour holding one serialized Flowchart reference behind a virtual property, hidden
 * from the component menu.
 */
using UnityEngine;

namespace Fungus
{
    [AddComponentMenu("")]
    public class FungusState : MonoBehaviour
    {
        [SerializeField] protected Flowchart selectedFlowchart;
        public virtual Flowchart SelectedFlowchart { get => selectedFlowchart;
            set => selectedFlowchart = value;
        }
    }
}
