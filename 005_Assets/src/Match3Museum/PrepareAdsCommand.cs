/*
 * Command that starts loading the ad id and payable status and completes only when the status
 * event arrives, unlike the synchronous commands.
 */
using Common;

namespace Match3Museum
{
    public class PrepareAdsCommand: Command
    {
        private readonly IAdManager _adManager;
        public PrepareAdsCommand(IAdManager adManager)
        {
            _adManager = adManager;
        }

        public override void Do()
        {
            _adManager.PayableStatusReceived += AdManagerOnPayableStatusReceived;
            _adManager.LoadAdIdAndPayable();
        }
        
        private void AdManagerOnPayableStatusReceived(object sender, System.EventArgs eventArgs)
        {
            // Unsubscribing first ensures that a later status event does not run OnDone a second
            // time.
            _adManager.PayableStatusReceived -= AdManagerOnPayableStatusReceived;
            OnDone();
        }
    }
}
