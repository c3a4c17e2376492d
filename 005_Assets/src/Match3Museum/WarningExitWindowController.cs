/*
 * Controller for a modal exit warning on the error layer whose only bound action quits the
 * application. An optional localization key in TypeOfParam.Object sets the text, formatted with
 * TypeOfParam.LocalizationParams when that entry is present, and BlockEscape is set once the view
 * is built.
 */
using Common;
using LocalizationSystem;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum {
	
	public class WarningExitWindowController : Window
	{
		public WarningExitWindowController(LogicAtomWindow windowType) : base(windowType)
		{
		}

		#region IWindow

		public override bool IsModal => true;

		public override LogicAtomWindow TypeWindow => LogicAtomWindow.WARNING_EXIT_WINDOW;

		public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
		{
			base.Show(binder, localizationManager, args);
			var w = CreateView<WarningWindow>(binder, "WarningExitWindow", GUILayer.Error);

			if (args.ContainsKey(TypeOfParam.Object)) {
				var locaKey = (string)args[TypeOfParam.Object];
				var locaVal = GetLocalizedString(locaKey);
				// If the localized text is "Retry in {0}" and the params are ["5"], string.Format
				// yields "Retry in 5". A placeholder index beyond the array throws
				// FormatException.
				if (args.ContainsKey(TypeOfParam.LocalizationParams)) {
					var locaParams = (string[])args[TypeOfParam.LocalizationParams];
					locaVal = string.Format(locaVal, locaParams);
				}
				w.SetText(locaVal);
			}

			BlockEscape = true;
		}

		protected override void OnBindAction(UIBinder<EventSources> binder) {
			binder.BindAction(EventSources.WND_WARNING_INET_QUIT, (p1, p2) => true, OnClickQuit);
		}

		#endregion

		private void OnClickQuit(int id)
		{
			Application.Quit();
		}

	}

}
