/*
 * Event data for a change of a value of any type T: it holds the previous and new values plus a
 * reason, all set in the constructor and only readable afterwards.
 */
using System;

namespace Assets.scripts.Common.UnlockableContent
{
	public class ParamChangedEventArgs<T> : EventArgs
	{
		public ParamChangedEventArgs(T prev, T next, ParamChangedReason paramChangedReason)
		{
			_prev = prev;
			_next = next;
			_paramChangedReason = paramChangedReason;
		}
		
		public T PrevValue
		{
			get { return _prev; }
		}
		
		public T NextValue
		{
			get { return _next; }
		}
		
		public ParamChangedReason ParamChangedReason
		{
			get { return _paramChangedReason; }
		}
		
		private T _prev;
		private T _next;
		private ParamChangedReason _paramChangedReason;
	}
}
