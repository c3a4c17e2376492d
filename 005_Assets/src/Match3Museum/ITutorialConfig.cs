/*
 * Declares serializable tutorial settings that are initialized and return step data for each step
 * ID.
 */
namespace Match3Museum
{
    using Assets.scripts.Common;

    public interface ITutorialConfig : IDataSerializable
    {
        void Initialize();

        TutorialStepData GetStepData(TutorialSteps stepID);
    }
}
