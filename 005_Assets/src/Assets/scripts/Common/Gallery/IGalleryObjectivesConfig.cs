/*
 * Lists the configured floors and, for each floor, its task ids, its dependent task data and its
 * story chain type.
 */
using System.Collections.Generic;
using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryObjectivesConfig
    {
        int[] GetFloors();
        List<string> GetTasksIdsForFloor(int floor);
        List<DependentTaskData> GetTasksForFloor(int floor);
        StoryChainType GetChainTypeForFloor(int floor);
    }
}
