/*
 * Declares a gallery leaderboard window that is initialised with a UIBinder and a list of
 * LeaderboardExtendedRecord. It is then given reward info by index and for the player, a float
 * time, a league sprite and name, and a loading state.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public interface IGalleryLeaderboardWindow {
        void ShowRewardInfo(TipRewardFullInfo tipRewardFullInfo, int index);

        void ShowMyRewardInfo(TipRewardFullInfo tipRewardFullInfo);

        void SetTime(float time);
        void SetLeagueImage(Sprite sprite);

        void SetLoadingObjectState(bool state);
        void SetLeagueName(string text);
        void Init(UIBinder<EventSources> binder, List<LeaderboardExtendedRecord> records);
    }
}
