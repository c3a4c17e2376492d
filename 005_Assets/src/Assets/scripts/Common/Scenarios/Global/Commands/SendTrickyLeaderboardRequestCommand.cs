/*
 * Scenario command that asks the web client for "leaderboard" data and calls Finish right away
 * without waiting for the reply; the callback only logs that the request was sent.
 */
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class SendTrickyLeaderboardRequestCommand : AbstractBaseScenarioCommand
    {
        private readonly IWebClient _webClient;

        public SendTrickyLeaderboardRequestCommand(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public override void Execute()
        {
            _webClient.GetLeaderboardAsync("leaderboard", ActionCallback);
            Finish();
        }

        private void ActionCallback(string s)
        {
            Debug.Log("Tricky request is sent");
        }
    }
}
