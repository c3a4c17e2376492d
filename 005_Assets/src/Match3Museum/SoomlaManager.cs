/*
 * Starts Traceback when it is constructed, using the device id from DeviceId as the user id.
 */
namespace Match3Museum
{
    #region Using Directives

    using Soomla.Traceback;
    using Melteria.DeviceId;

    #endregion

    public class SoomlaManager : ISoomlaManager
    {
        #region Constructors

        public SoomlaManager()
        {
            string testAppKey = "YOUR_SOOMLA_APP_KEY";
            // Calls the two-argument overload, so testMode is false.
            SoomlaTraceback.InitializeWithUserId(testAppKey, DeviceId.GetId());
        }

        #endregion
    }
}
