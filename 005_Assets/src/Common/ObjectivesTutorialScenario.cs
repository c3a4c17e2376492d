namespace Common
{
    /// <summary>
    /// The objectives tutorial of older versions, which kept its finished steps under
    /// "tutorial_finished_steps": opening the objectives from the HUD, then the task's button.
    /// </summary>
    public static class ObjectivesTutorialScenario
    {
        public enum TutorialSteps
        {
            ClickHud,
            ClickDone
        }
    }
}
