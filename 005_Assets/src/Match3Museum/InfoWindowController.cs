using System;
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// Serves the windows that only tell something: the title and text keys come with the window
    /// from UIManager's table; an end window whose opener says the event went well (its Action)
    /// shows the text's "_success" variant.
    /// </summary>
    public class InfoWindowController : Window
    {
        private readonly string _titleKey;
        private readonly string _textKey;

        public InfoWindowController(LogicAtomWindow windowType, string titleKey, string textKey)
            : base(windowType)
        {
            _titleKey = titleKey;
            _textKey = textKey;
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            var success = args.ContainsKey(TypeOfParam.Action) && ((Func<bool>)args[TypeOfParam.Action]).Invoke();
            CreateView<InfoWindow>(binder, "InfoWindow", GUILayer.Popups).SetTexts(_titleKey, success ? _textKey + "_success" : _textKey);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_INFO_CLOSE, (s, s1) => true, HandleCloseClick);
        }

        private void HandleCloseClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
