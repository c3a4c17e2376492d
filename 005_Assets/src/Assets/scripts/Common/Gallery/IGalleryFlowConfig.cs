/*
 * Looks up TaskData by object id and stage number.
 */
using Assets.scripts.Common.Scenarios.Tutorial;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryFlowConfig
    {
        TaskData GetTaskByStage(string objId, int stage);
    }
}
