/*
 * A tutorial step whose constructor takes a set of services and step data but keeps none of them.
 * Starting it only shows the tutorial window at the zero position, with no mask and no completion
 * handler.
 */
namespace Match3Museum
{
    using Common;
    using Match3;
    using UnityEngine;


    public class TutorialM3ShowHiddenStep : Tutorial
    {

        public TutorialM3ShowHiddenStep(TutorialSteps tutorStep, TutorialStepData data,
            ISwapItemsManager swapItemsManager, IMaskUIController maskUIController,
            ITurnHelper turnHelper, ICommonLevelConfig commonLevelConfig,
            IPositionConverter positionConverter, IUIManager uiManager, IMatchingHandler matchingHandler,
            IPlayerProgress playerData, IMatch3ObjectivesManager match3ObjectivesManager, IConfigs config)
        {
        }

        public override void OnStart()
        {
            ShowWindow(Vector3.zero);
        }
    }
}
