/*
 * Keeps a list of the user's friends built from the Facebook manager's friend data each time its
 * UserData event fires. Each entry gets a name, id, the manager's default picture and, when the
 * nested picture data is present, a picture URL. FriendsReady stays false until the first event
 * has been handled.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public class FriendsContainer : IFriendsContainer
    {
        private readonly ICoroutine _coroutine;
        private readonly IFBManager _fbManager;
        private readonly IWebClient _webClient;
        private int _friendsLoadedCounter;
        public string _lastPictureLink;
        private List<FriendData> _friendDatas;

        public FriendsContainer(IWebClient webClient, IFBManager fbManager, ICoroutine coroutine)
        {
            _webClient = webClient;
            _fbManager = fbManager;
            _coroutine = coroutine;

            // The subscription is the only way the list gets filled.
            _fbManager.UserData += OnUserData;
        }

        public List<FriendData> GetFriendDatas()
        {
            return _friendDatas;
        }

        public bool FriendsReady()
        {
            // Null means no UserData event has been handled yet; an empty list means one was
            // handled with no friends.
            return _friendDatas != null;
        }

        private void OnUserData(object s, EventArgs e)
        {
            List<object> friendDatas = _fbManager.GetUserFriends();
            // Each event replaces the list rather than appending, so friends from an earlier event
            // are dropped.
            _friendDatas = new List<FriendData>();
            for (int i = 0; i < friendDatas.Count; i++)
            {
                Dictionary<string, object> d = (Dictionary<string, object>)friendDatas[i];
                var newFriendData = new FriendData
                {
                    name = d["name"].ToString(),
                    fbId = d["id"].ToString(),
                    picture = _fbManager.GetDefaultPicture()
                };
                Dictionary<string, object> pictureDictionary = (Dictionary<string, object>)d["picture"];
                // The picture link is set only when both the picture and its data dictionaries are
                // present; otherwise pictureLink stays unset.
                if (pictureDictionary != null)
                {
                    Dictionary<string, object> dictionary = (Dictionary<string, object>)pictureDictionary["data"];
                    if (dictionary != null)
                    {
                        newFriendData.pictureLink = dictionary["url"].ToString().Replace("\\/", "/");
                    }
                }

                _friendDatas.Add(newFriendData);
            }
        }
    }
}
