/*
 * A disposable controller whose only member besides Dispose is UpdateView.
 */
using System;

namespace Assets.scripts.Common.Tablet {
	public interface ITabletWindowProgressController : IDisposable {
		void UpdateView();
	}
}
