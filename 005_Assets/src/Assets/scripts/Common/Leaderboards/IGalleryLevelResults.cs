/*
 * Stores results per floor and level number, with per-floor totals and extra-pass counts. It also
 * keeps a common result that AddCommonResult takes values for, and raises Changed on updates.
 */
using System;

namespace Assets.scripts.Common.Leaderboards
{
    public interface IGalleryLevelResults
    {
        event EventHandler Changed;
        
        void SetResult(int floor, int levelNumber, int result);
        int GetResult(int floor, int levelNumber);
        int GetTotalResult(int floor);
        int GetExtraPasses(int floor);
        int GetCommonResult();
        void AddCommonResult(int result);
        void AddExtraPass(int floor);
    }
}
