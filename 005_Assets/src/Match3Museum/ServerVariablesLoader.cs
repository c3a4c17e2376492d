/*
 * Fetches the server variables through the web client and turns the JSON object into a data
 * repository. BeforeOverwriteGameState marks the loader busy, adds it to the pending-operations
 * container and starts a preload. The answer clears IsInProgress and raises VariablesPreloaded.
 * VariablesLoaded comes either from AfterOverwriteGameState when variables exist, or straight from
 * the answer when the load was not a preload.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
    /// <summary>
    /// Loads the variables while the saved state is read: the state events wait for the answer,
    /// and VariablesLoaded follows AfterOverwriteGameState, so its listeners have their saved state
    /// by then. A failed load leaves Variables as it was and raises nothing.
    /// </summary>
    public class ServerVariablesLoader : IServerVariablesLoader, IPendingOperation
    {
        private readonly IWebClient _webClient;

        public ServerVariablesLoader(IWebClient webClient, IGameInitializator gameInitializator)
        {
            _webClient = webClient;
            gameInitializator.BeforeOverwriteGameState += HandleBeforeOverwriteGameState;
            gameInitializator.AfterOverwriteGameState += HandleAfterOverwriteGameState;
        }

        public event EventHandler<EventArgsGeneric<IDataRepository>> VariablesPreloaded;
        public event EventHandler<EventArgsGeneric<IDataRepository>> VariablesLoaded;

        public IDataRepository Variables { get; private set; }

        public bool IsInProgress { get; private set; }

        public void LoadVariables(bool preload)
        {
            _webClient.GetServerVariables(answer => HandleAnswer(answer, preload));
        }

        private void HandleBeforeOverwriteGameState(object sender, EventArgsGeneric<bool, IPendingOperationsContainer> e)
        {
            // Set before the loader joins the container, so the container sees it busy from the
            // start.
            IsInProgress = true;
            e.SomeSecondObject.Add(this);
            LoadVariables(true);
        }

        private void HandleAfterOverwriteGameState(object sender, EventArgsGeneric<bool> e)
        {
            // Variables from an earlier load count too; it stays null until an answer parses.
            if (Variables != null)
            {
                Raise(VariablesLoaded);
            }
        }

        private void HandleAnswer(string answer, bool preload)
        {
            // Cleared even when parsing fails, so the pending operation ends either way.
            IsInProgress = false;
            var variables = Json.Deserialize(answer) as Dictionary<string, object>;
            if (variables == null)
            {
                return;
            }
            // Replaces the previous Variables.
            Variables = variables.ToRepository();
            Raise(VariablesPreloaded);
            // On a preload, VariablesLoaded is left to HandleAfterOverwriteGameState.
            if (!preload)
            {
                Raise(VariablesLoaded);
            }
        }

        private void Raise(EventHandler<EventArgsGeneric<IDataRepository>> handler)
        {
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<IDataRepository>(Variables));
            }
        }
    }
}
