/*
 * Declares a name entry window with Init, setting and reading a name, and a join state.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Match3Museum
{
    public interface IGalleryLeaderboardNameWindow {
        void SetName(string getUserName);
        string GetName();
        void Init();
        void SetJoinState();
    }
}
