/*
 * Runs the modal popup for reverted first-chapter progress. Show creates the view on the popups
 * layer under a fixed name. OnBindAction then links the close event to a handler that closes the
 * window with an undefined result.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum {
	public class RestartFirstChapterProgressRevertedWindowController : Window {
		/// <summary>
		/// The window type argument is ignored, because TypeWindow always returns the same fixed
		/// value.
		/// </summary>
		public RestartFirstChapterProgressRevertedWindowController(LogicAtomWindow windowType) {

		}

		public override bool IsModal => true;
		public override LogicAtomWindow TypeWindow => LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW;

		public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args) {
			base.Show(binder, localizationManager, args);

			CreateView<RestartFirstChapterProgressRevertedWindow>(binder, "RestartFirstChapterRevertedWindow", GUILayer.Popups);
		}

		protected override void OnBindAction(UIBinder<EventSources> binder) {
			binder.BindAction(EventSources.WND_RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_CLOSE,
				(s1, s2) => true,
				OnClickClose);
		}

		private void OnClickClose(int obj) {
			Close(LogicAtomWindowResult.Undefined);
		}
	}
}
