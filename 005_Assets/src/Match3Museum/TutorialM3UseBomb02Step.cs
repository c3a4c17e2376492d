/*
 * A tutorial step whose constructor accepts services and step data but stores none of them.
 * OnStart just shows the tutorial window at the zero position, with no mask or completion handling
 * here.
 */
namespace Match3Museum
{
    using Common;
    using Match3;

    public class TutorialM3UseBomb02Step : Tutorial
    {
        public TutorialM3UseBomb02Step(TutorialSteps tutorStep, TutorialStepData data,
            ISwapItemsManager swapItemsManager, IMaskUIController maskUIController,
            ITurnHelper turnHelper, ICommonLevelConfig commonLevelConfig, 
            IPositionConverter positionConverter, IUIManager uiManager, IMatchingHandler matchingHandler,
            IPlayerProgress playerData, IMatch3ObjectivesManager match3ObjectivesManager, IConfigs config)
        {
        }

        public override void OnStart()
        {
            ShowWindow(UnityEngine.Vector3.zero);
        }
    }
}
