/*
 * An immutable record that pairs a slot index with a priority and a layer-one hit-point value, all
 * three fixed at construction.
 */
namespace Match3 {
    public class SlotMetadata {
        private readonly int _slotIndex;
        private readonly int _priority;
        private readonly int _layer1Hp;

        public SlotMetadata(int slotIndex, int priority, int layer1Hp) {
            _slotIndex = slotIndex;
            _priority = priority;
            _layer1Hp = layer1Hp;
        }

        public int SlotIndex => _slotIndex;

        public int Priority => _priority;

        public int Layer1Hp => _layer1Hp;
    }
}
