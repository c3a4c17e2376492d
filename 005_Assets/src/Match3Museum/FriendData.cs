using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// A social friend: name, id and picture, with the link to the friend's own picture when
    /// there is one.
    /// </summary>
    public class FriendData
    {
        public string name;
        public string fbId;
        public Sprite picture;
        public string pictureLink;
    }
}
