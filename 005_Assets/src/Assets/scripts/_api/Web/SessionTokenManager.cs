/*
 * Checks the session token again whenever the application's pause event carries false, as long as
 * the web client already holds a token. The server reply is parsed as JSON. If its
 * answer.data_token differs from the client's token, the raw reply is passed to OnBadTokenRecieved
 * subscribers. The pause handler is attached in the constructor.
 */
using Common;
using System;
using UnityEngine;
using Boomlagoon.JSON;

namespace Assets.scripts._api.Web
{
    public class SessionTokenManager : ISessionTokenManager
    {
        private readonly IApplication _application;
        private readonly IWebClient _webClient;

        public SessionTokenManager(IWebClient webClient, IApplication application)
        {
            _webClient = webClient;
            _application = application;
            _application.ApplicationPause += ApplicationOnApplicationPause;

        }

        private void ApplicationOnApplicationPause(object sender, EventArgsGeneric<bool> eventArgsGeneric)
        {
            // Only a false pause flag starts a check; a true flag does nothing.
            if (eventArgsGeneric.SomeObject == false)
            {
                if (!string.IsNullOrEmpty(_webClient.SessionToken))
                    _webClient.GetSessionToken(OnGetSessionToken);
                else
                    Debug.LogWarning("Check data token: Data token isn't ready, skipping...");
            }
        }

        void OnGetSessionToken(string s)
        {
            var getSessionResult = JSONObject.Parse(s);
            // A reply missing either "answer" or "data_token" raises nothing; only a present token
            // that differs from the client's counts as bad.
            if (getSessionResult.ContainsKey("answer") && getSessionResult.GetObject("answer").ContainsKey("data_token") && _webClient.SessionToken != getSessionResult.GetObject("answer").GetValue("data_token").Str)
            {
                BadTokenWarning(s);
            }
        }

        private void BadTokenWarning(string s)
        {
            // Copying the delegate before the null check stops a concurrent unsubscribe from
            // making the call throw.
            EventHandler<EventArgsGeneric<string>> handler = OnBadTokenRecieved;
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<string>(s));
            }
        }

        public event EventHandler<EventArgsGeneric<string>> OnBadTokenRecieved;
    }
}
