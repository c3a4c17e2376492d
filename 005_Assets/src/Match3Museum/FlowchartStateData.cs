using System.Collections.Generic;
using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// The story flowchart's saved state: each executing block with the index of its current
    /// command, and each variable's value.
    /// </summary>
    public class FlowchartStateData : ISerializableToRepository
    {
        public List<BlockState> Blocks { get; private set; } = new List<BlockState>();

        public List<VariableState> Variables { get; private set; } = new List<VariableState>();

        public void Serialize(IDataRepository dic)
        {
            // These keys must match the ones DeSerialize reads.
            dic.Put("blocks", Blocks);
            dic.Put("variables", Variables);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Both lists are replaced rather than merged, and the load always reports success.
            Blocks = dic.GetArray<BlockState>("blocks");
            Variables = dic.GetArray<VariableState>("variables");
            return true;
        }

        public class BlockState : ISerializableToRepository
        {
            public string Name { get; set; }

            public int CommandIndex { get; set; }

            public void Serialize(IDataRepository dic)
            {
                // The short keys "n" and "i" are the saved format; saves written under other keys
                // would not be read back.
                dic.Put("n", Name);
                dic.Put("i", CommandIndex);
            }

            public bool DeSerialize(IDataRepository dic)
            {
                // A missing entry loads as an empty name and index 0, the block's first command.
                Name = dic.Get("n", string.Empty);
                CommandIndex = dic.Get("i", 0);
                return true;
            }
        }

        public class VariableState : ISerializableToRepository
        {
            public string Name { get; set; }

            public string Value { get; set; }

            public void Serialize(IDataRepository dic)
            {
                dic.Put("n", Name);
                // Every value is stored as a string whatever the variable's type.
                dic.Put("v", Value);
            }

            public bool DeSerialize(IDataRepository dic)
            {
                Name = dic.Get("n", string.Empty);
                Value = dic.Get("v", string.Empty);
                return true;
            }
        }
    }
}
