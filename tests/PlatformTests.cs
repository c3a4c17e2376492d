/*
 * Checks start-up platform setup. Traceback's user id must equal the device id, and exactly four
 * integrations must be registered. The consent manager starts Unknown and requires consent. While
 * the consent answer is pending, Escape does not close an open window. After a denial, Escape
 * closes it again, and the Denied status survives a restart from the same save folder.
 */
using System.Linq;
using Match3Museum.Popup;
using Melteria.DeviceId;
using Melteria.Gdpr;
using Soomla.Traceback;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public class PlatformTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void TheStartInitializesTracebackAndItsIntegrationsAndTheConsentAnswerIsKept()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;

            Assert.Equal(DeviceId.GetId(), TracebackNative.UserId);
            // The integration names are sorted before comparing, so their registration order does
            // not matter.
            Assert.Equal(new[] { "adcolony", "admob", "inneractive", "mopub" }, TracebackNative.Integrations.Select(i => i.GetIntegrationName()).OrderBy(n => n));
            var gdpr = container.Resolve<IGDPRManager>();
            Assert.Equal(UserConsentStatus.Unknown, gdpr.Status);
            Assert.True(gdpr.IsUserConsentRequired);
            var uiManager = container.Resolve<IUIManager>();
            uiManager.CreateWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW);
            // With the consent prompt still unanswered, Escape leaves the window open.
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Frame();
            Assert.NotNull(uiManager.GetWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW));

            Object.FindObjectOfType<GdprModule>().Answer(false);
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Frame();
            Assert.Null(uiManager.GetWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW));
            Assert.Equal(UserConsentStatus.Denied, gdpr.Status);

            // A new start on the same folder reads the denial back from the save.
            Assert.Equal(UserConsentStatus.Denied, Game.Start(folder).Container.Resolve<IGDPRManager>().Status);
        }
    }
}
