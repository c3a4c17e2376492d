/*
 * Extends the boolean change event data with the type of unlockable content that changed, so one
 * handler can tell whose flag moved from prev to next.
 */
namespace Assets.scripts.Common.UnlockableContent
{
	public class UnlockableContentChangedEventArgs : ParamChangedEventArgs<bool>
	{
		public UnlockableContentChangedEventArgs(bool prev, bool next, ParamChangedReason paramChangedReason, UnlockableContentTypes unlockableContentType)
			: base(prev, next, paramChangedReason)
		{
			_unlockableContentType = unlockableContentType;
		}

		public UnlockableContentTypes UnlockableContentType
		{
			get { return _unlockableContentType; }
		}

		private UnlockableContentTypes _unlockableContentType;
	}
}
