/*
 * Declares gift begging between friends. Beg takes a BegType, a GiftType and an array of ids,
 * while CanBeg tests a single id. GetFriendsAnswers turns FriendData into LetterData, and the
 * asked, granted and accepted events each carry a GiftType.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IBeggingManager
    {
	    event EventHandler<EventArgsGeneric<GiftType>> GiftAsked;
	    event EventHandler<EventArgsGeneric<GiftType>> GiftGranted;
	    event EventHandler<EventArgsGeneric<GiftType>> GiftAccepted;
	    
        List<LetterData> GetFriendsAnswers(List<FriendData> friendDatas);
        void Beg(BegType begType, GiftType giftType, string[] fbIds, bool accept = true);
        bool CanBeg(BegType begType, GiftType giftType, string fbId);
    }
}
