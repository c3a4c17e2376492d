/*
 * A tutorial step that keeps only its step id from the constructor and ignores the data and
 * services. When started, it shows the tutorial window at the zero position without a mask or any
 * completion handling.
 */
namespace Match3Museum
{
    using Common;
    using Match3;

    public class TutorialM3WeightStep : Tutorial
    {
        public TutorialM3WeightStep(TutorialSteps tutorStep, TutorialStepData data, 
            ISwapItemsManager swapItemsManager, IMaskUIController maskUIController,
            ITurnHelper turnHelper, ICommonLevelConfig commonLevelConfig, IPositionConverter positionConverter,
            IUIManager uiManager, IMatchingHandler matchingHandler,
            IPlayerProgress playerData, IMatch3ObjectivesManager match3ObjectivesManager, IConfigs config)
        {
            TutorialSteps = tutorStep;
        }

        public override void OnStart()
        {
            ShowWindow(UnityEngine.Vector3.zero);
        }
    }
}
