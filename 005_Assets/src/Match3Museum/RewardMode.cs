/*
 * Reward modes, numbered from 0 for Common through 7 for Valentine2019.
 */
namespace Match3Museum
{
    public enum RewardMode
    {
        Common, Gallery, Restoration, JurassicHall, Halloween, Valentine, NewYear2019, Valentine2019
    }
}
