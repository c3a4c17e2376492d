using System.Linq;
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public class MusicTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void AnEventsMusicPlaysWhileItIsActivatedAndTheModesMusicComesBackAfter()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            container.Resolve<IStatesManager<GameStateTypes>>().SetState(GameStateTypes.Gallery);
            Program.RunUntil(() => !container.Resolve<INarrativeStatesController>().IsInProgress, 120);
            string Playing() => Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name).FirstOrDefault();
            var modeMusic = Playing();
            Assert.NotNull(modeMusic);
            var pool = container.Resolve<IPoolManager>();

            pool.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_dinosaurs", 2).Do();
            Assert.Equal("m_main_loop_dinosaurs", Playing());

            pool.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_dinosaurs").Do();
            Assert.Equal(modeMusic, Playing());
        }
    }
}
