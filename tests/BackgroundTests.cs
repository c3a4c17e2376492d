/*
 * Checks which background the match-3 field uses. The first test works on the holders alone: a
 * celebration background added by id replaces the lobby one until it is removed. The second opens
 * a board in three fresh games and reads the sprite name off the field's _background child. The
 * three games are one with a new save, one after visiting the gallery at player level 1, and one
 * with the server clock moved into an event.
 */
using Common.M3Backgrounds;
using Match3;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public class BackgroundTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public BackgroundTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnEventsBackgroundTakesThePlaceOfTheDefaultOneWhileItIsActive()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var backgrounds = container.Resolve<IM3BackgroundsHolder>();
            var eventBackgrounds = container.Resolve<ICelebrationBackgroundsHolder>();
            Assert.Equal("m3_background_Lobby", backgrounds.GetBackground().Id);

            eventBackgrounds.AddBackground("m3_background_event");
            Assert.Equal("m3_background_event", backgrounds.GetBackground().Id);

            eventBackgrounds.RemoveBackground("m3_background_event");
            Assert.Equal("m3_background_Lobby", backgrounds.GetBackground().Id);
        }

        [Fact]
        public void ALevelsBoardShowsTheStorysBackgroundTheGalleryFloorsOrThatOfTheEventThatRuns()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            Game.ClickStart(container);
            Assert.Equal("m3_background_Lobby", BoardBackground());

            container = Game.Start(Game.NewSaveFolder()).Container;
            container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Game.ClickHud("_openGalleryButton");
            // Waits until the narrative states controller is idle before opening the board.
            Program.RunUntil(() => !container.Resolve<Assets.scripts.Common.States.Narrative.INarrativeStatesController>().IsInProgress, Program.FrameLimit);
            Game.ClickStart(container);
            Assert.Equal("Gallery_m3_background_0", BoardBackground());

            // The offset is the target instant, two hours after that Unix time, minus the current
            // UTC time, so the server's clock reads about that instant. The finally block resets
            // it so the shared fixture starts other tests at zero.
            _server.Server.ClockOffset = System.DateTimeOffset.FromUnixTimeSeconds(1928448000).AddHours(2) - System.DateTimeOffset.UtcNow;
            try
            {
                container = Game.Start(Game.NewSaveFolder()).Container;
                Game.ClickStart(container);
                Assert.Equal("m3_background_valentine2019", BoardBackground());
            }
            finally
            {
                _server.Server.ClockOffset = System.TimeSpan.Zero;
            }
        }

        private static string BoardBackground()
        {
            return Object.FindObjectOfType<FieldVisual>().transform.Find("_background").GetComponent<SpriteRenderer>().sprite.name;
        }
    }
}
