/*
 * Holds the priority number given to the base celebration buttons.
 */
namespace Common
{
    public static class ButtonPriority
    {
        public const int BaseCelebrationButtons = 2;
    }
}
