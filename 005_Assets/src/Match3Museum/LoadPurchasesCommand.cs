/*
 * Startup step that loads purchases once the web client and the shop validator are both idle. It
 * finishes on either success or failure of the item download. Do first runs the base fake-progress
 * behaviour. A coroutine then polls both busy flags every frame, subscribes to the downloader's
 * result events and calls LoadPurchases.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class LoadPurchasesCommand: FakeProgressCommand
    {
        private readonly IShopItemsDownloader _shopItemsDownloader;
        private readonly IShopManager _shopManager;
        private readonly ICoroutine _coroutine;
        private readonly IWebClient _webClient;
        private readonly IShopValidator _shopValidator;

        public LoadPurchasesCommand(IShopItemsDownloader shopItemsDownloader, IShopManager shopManager, 
             ICoroutine coroutine, IWebClient webClient, IShopValidator shopValidator)
            :base(coroutine)
        {
            _shopItemsDownloader = shopItemsDownloader;
            _shopManager = shopManager;
            _coroutine = coroutine;
            _webClient = webClient;
            _shopValidator = shopValidator;
        }

        public override void Do()
        { 
            // The base behaviour runs before polling begins.
            base.Do();
            _coroutine.StartCoroutine(WaitForAllRequestsComplete());
        }
        
        private IEnumerator WaitForAllRequestsComplete()
        {
            // This loop checks the flags once per frame. If either client never goes idle, the
            // command never completes.
            while (_webClient.IsBusy || _shopValidator.IsBusy)
            {
                yield return null;
            }
            
            // Both handlers are attached before LoadPurchases, so a result raised during that call
            // is still caught.
            _shopItemsDownloader.LoadingFailed += OnLoadingFailed;
            _shopItemsDownloader.ItemsLoaded += OnItemsLoaded;
            
            _shopManager.LoadPurchases();
        }
        
        private void OnLoadingFailed(object sender, System.EventArgs e)
        {
            // On failure both handlers are detached and OnDone is still called, so a failed load
            // does not stall the startup sequence.
            _shopItemsDownloader.LoadingFailed -= OnLoadingFailed;
            _shopItemsDownloader.ItemsLoaded -= OnItemsLoaded;

            OnDone();
        }

        /// <summary>
        /// Success uses the same cleanup as failure. Whichever event fires first completes the
        /// command, and the other can no longer reach it.
        /// </summary>
        public void OnItemsLoaded(object s, System.EventArgs e)
        {
            _shopItemsDownloader.LoadingFailed -= OnLoadingFailed;
            _shopItemsDownloader.ItemsLoaded -= OnItemsLoaded;

            OnDone();
        }
    }
}
