/*
 * An ICsaPackSender that sends nothing: it runs the pre-send action and then reports success.
 */
using System;
using Common;

namespace CSA
{
    public class EmptyCsaPackSender : ICsaPackSender
    {
        public EmptyCsaPackSender()
        {
        }

        public void Send(ICoroutine coroutine, ICsaPack pack, Action preSendAction, Action<bool> onCompleteAction)
        {
            preSendAction();
            // The coroutine and pack are ignored, and completion is always reported as successful.
            onCompleteAction(true);
        }
    }
}
