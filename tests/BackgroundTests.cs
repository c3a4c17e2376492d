using Common.M3Backgrounds;
using Xunit;

namespace Match3Museum.Tests
{
    public class BackgroundTests : IClassFixture<ServerFixture>
    {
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
    }
}
