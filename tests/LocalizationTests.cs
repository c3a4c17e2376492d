/*
 * Checks how the localization manager picks a culture from an ordered list of preferred cultures,
 * starts on the English pack under the invariant culture, and falls back to the key itself for a
 * missing entry. It also checks that the culture name resolver returns for a malformed name. Each
 * test loads the game, without starting it, in a fresh save folder and resolves the service from
 * that container.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using LocalizationSystem;
using LocalizationSystem.CultureGetters;
using Xunit;

namespace Match3Museum.Tests
{
    /// <summary>
    /// The game ships an English pack; the tests add a French one with the single key "next_floor".
    /// </summary>
    public class LocalizationTests
    {
        private static ILocalizationManager Manager()
        {
            return Game.Load(Game.NewSaveFolder()).Container.Resolve<ILocalizationManager>();
        }

        /// <summary>
        /// Worked cases: "de-DE,fr-CA" skips German, which has no pack, and takes French through
        /// fr-CA's family. "en-GB,fr-FR" stops at en-GB because English has a pack, giving the
        /// invariant culture's empty name.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "fr", "Étage suivant")]
        [InlineData("de-DE", "", "Next floor")]
        [InlineData("de-DE,fr-CA", "fr", "Étage suivant")]
        [InlineData("en-GB,fr-FR", "", "Next floor")]
        public void TheFirstPreferredCultureWithAPackInItsFamilyIsChosenElseEnglish(string preferred, string culture, string text)
        {
            var manager = Manager();

            // The comma-separated test input becomes CultureInfo objects in their order of
            // preference.
            manager.ChangeCulture(preferred.Split(',').Select(name => new CultureInfo(name)));

            Assert.Equal(culture, manager.CurrentCulture.Name);
            Assert.Equal(text, manager.GetValue("next_floor"));
        }

        [Fact]
        public void TheGameStartsInEnglishAndRaisesTheCultureChange()
        {
            var manager = Manager();
            CultureArgs changed = null;
            manager.CultureChanged += (sender, args) => changed = args;

            Assert.Equal(CultureInfo.InvariantCulture, manager.CurrentCulture);
            Assert.Equal("Random level", manager.GetValue("random_level"));
            // The extra argument is formatted into the English text, so 5 becomes "5 hours left".
            Assert.Equal("5 hours left", manager.GetValue("newyear2019snowflakesmultiplierwindow_frame_description_text", 5));

            manager.ChangeCulture(new[] { new CultureInfo("fr") });

            Assert.Equal(new CultureInfo("fr"), changed.Culture);
            Assert.Equal(CultureInfo.InvariantCulture, changed.OldCulture);
        }

        [Fact]
        public void AMissingKeyGivesTheKeyItself()
        {
            var manager = Manager();

            Assert.Equal("no_such_key", manager.GetValue("no_such_key"));
            manager.ChangeCulture(new[] { new CultureInfo("fr") });
            // French has no entry for this key, so the key comes back rather than the English
            // text.
            Assert.Equal("random_level", manager.GetValue("random_level"));
        }

        [Fact]
        public async Task ACultureNameEndingInADivisionResolves()
        {
            var resolver = Game.Load(Game.NewSaveFolder()).Container.Resolve<ICultureNameResolver>();

            // The resolver runs on a worker and races a 10-second delay, so a resolver that hangs
            // on "-x" fails the test instead of blocking it. The name resolves to the invariant
            // culture.
            var resolving = Task.Run(() => resolver.ResolveCulture("-x"));

            Assert.Same(resolving, await Task.WhenAny(resolving, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Equal(CultureInfo.InvariantCulture, await resolving);
        }
    }
}
