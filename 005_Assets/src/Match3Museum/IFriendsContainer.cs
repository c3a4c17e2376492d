/*
 * Declares a source of FriendData lists with a readiness query.
 */
using Common;
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IFriendsContainer 
    {
        List<FriendData> GetFriendDatas();
        bool FriendsReady();
	}
}
