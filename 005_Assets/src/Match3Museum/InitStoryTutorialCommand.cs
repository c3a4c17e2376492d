/*
 * Startup step that has the story tutorial manager initialize its tutorials, then reports
 * completion synchronously without waiting on any event.
 */
using Common;
using Common.Tutorial;

namespace Match3Museum
{
    public class InitStoryTutorialCommand: Command
    {
        private readonly IStoryTutorialManager _storyTutorialManager;

        public InitStoryTutorialCommand(IStoryTutorialManager storyTutorialManager)
        {
            _storyTutorialManager = storyTutorialManager;
        }
    
        public override void Do()
        {
            _storyTutorialManager.InitTutorials();
            OnDone();
        }
    }
}
