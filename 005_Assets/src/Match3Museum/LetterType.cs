/*
 * Letter categories, where FromFriends is 0 and so the default value.
 */
namespace Match3Museum
{
    public enum LetterType
    {
        FromFriends,
        ExtraLives,
        InviteFriends
    }
}
