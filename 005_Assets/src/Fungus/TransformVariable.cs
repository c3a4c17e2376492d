/*
 * A Fungus variable holding a Transform, registered under the "Other" category.
 */
using System;
using UnityEngine;

namespace Fungus
{
    [Serializable]
    [VariableInfo("Other", "Transform")]
    [AddComponentMenu("")]
    public class TransformVariable : VariableBase<Transform>
    {

    }
}
