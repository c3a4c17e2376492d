/*
 * Letter data: the writer, the letter type, and beg and gift types that default to none.
 */
using Match3Museum;

namespace Match3Museum
{
    public class LetterData
    {
        public FriendData writer;
        public LetterType LetterType;
        public BegType begType = BegType.none;
        public GiftType giftType = GiftType.none;
    }
}
