/*
 * Declares beg and gift kinds with implicit values from zero, so their defaults are i_granted_them
 * and lives.
 */
namespace Match3Museum
{
    public enum BegType
    {
        i_granted_them,
        i_asked_them,
        granted_for_me,
        they_asked_me,
        invite,
        all,
        none
    }

    public enum GiftType
    {
        lives,
        turns,
        number,
        all, 
        extra_lives,
        none
    }
}
