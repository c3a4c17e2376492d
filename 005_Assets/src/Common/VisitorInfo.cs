/*
 * Serializable visitors' info whose type is always Visitor.
 */
using Match3Museum;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class VisitorInfo : AbstractVisitorsInfo
    {
        public override VisitorType Type { get { return VisitorType.Visitor; } }
    }
}
