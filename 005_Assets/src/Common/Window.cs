/*
 * Holds a window's views, its managed elements and its closed and hidden flags. The UI manager
 * calls Show, which stores the localization manager and arguments and then lets the subclass bind
 * actions, usually creating views through CreateView. Views register named transforms that
 * GetManagedUIElement later looks up by source and id. Hide and Close act on the views and notify
 * the UI manager, and Close runs at most once.
 */
using System;
using System.Collections.Generic;
using LocalizationSystem;
using Match3Museum;
using UnityEngine;
using Zenject;

namespace Common
{
    /// <summary>
    /// A window's controller: the UI manager shows it with a binder, its controller binds the
    /// actions and creates its views on a GUI layer, and it closes with a result.
    /// </summary>
    public abstract class Window : IWindow
    {
        /// <summary>
        /// CreateView needs both injected fields, so the container must inject the window before
        /// Show creates any view.
        /// </summary>
        [Inject]
        private IGUILayerHolder _layerHolder;
        [Inject]
        private DiContainer _container;

        private readonly List<BaseView> _views = new List<BaseView>();
        /// <summary>
        /// Keyed by event source and id, so one source can register several elements under
        /// different ids; a later registration under the same key replaces the earlier one.
        /// </summary>
        private readonly Dictionary<ComplexKey<EventSources>, Transform> _managedElements = new Dictionary<ComplexKey<EventSources>, Transform>();
        private ILocalizationManager _localizationManager;
        private LogicAtomWindow _typeWindow;

        /// <summary>
        /// The last created view that reports itself as root, or null if none has.
        /// </summary>
        protected BaseView _baseView;

        /// <summary>
        /// Set by the UI manager; Hide and Close call into it, so it must be set before either
        /// runs.
        /// </summary>
        internal UIManager UIManager;
        internal int Id;
        internal bool Modal;

        protected Window()
        {
        }

        protected Window(LogicAtomWindow typeWindow)
        {
            _typeWindow = typeWindow;
        }

        public event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> CloseWindow;

        /// <summary>
        /// Raised after CloseWindow, once the UI manager has dropped the window and updated its top.
        /// </summary>
        public event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> AfterCloseWindow;

        public virtual bool IsModal { get { return false; } }

        public virtual LogicAtomWindow TypeWindow { get { return _typeWindow; } }

        public virtual bool IsPossibleToShowErrorAsOverlay { get { return false; } }

        public bool BlockEscape { get; set; }

        public bool IsClosed { get; internal set; }

        public bool IsHidden { get; private set; }

        internal Dictionary<TypeOfParam, object> Args { get; private set; }

        internal void SetType(LogicAtomWindow typeWindow)
        {
            _typeWindow = typeWindow;
        }

        /// <summary>
        /// Args and the localization manager stay unset until this runs.
        /// </summary>
        public virtual void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            _localizationManager = localizationManager;
            Args = args;
            OnBindAction(binder);
        }

        protected virtual void OnBindAction(UIBinder<EventSources> binder)
        {
        }

        /// <summary>
        /// Instantiates the prefab on the layer, injects its components, then lets the view bind
        /// its elements and register its pointable ones.
        /// </summary>
        protected T CreateView<T>(UIBinder<EventSources> binder, string prefabName, GUILayer layer = GUILayer.Windows, int id = 0,
            bool bindElements = true, bool registerElements = true, bool worldPositionStays = false) where T : BaseView
        {
            // Parented to the layer's transform; with worldPositionStays false, the prefab keeps
            // its local layout relative to that layer.
            var instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), _layerHolder.GetLayer(layer), worldPositionStays);
            var view = instance.GetComponent<T>();
            // The true argument includes inactive children, so components under disabled objects
            // are injected too, before the view binds elements that may rely on them.
            foreach (var component in instance.GetComponentsInChildren<MonoBehaviour>(true))
            {
                _container.Inject(component);
            }
            _views.Add(view);
            if (view.IsRootView)
            {
                _baseView = view;
            }
            // Binding and registering use the same id, so a view created several times, e.g. once
            // per list row, gets distinct keys each time.
            if (bindElements)
            {
                view.BindInteractiveUIElements(binder, id);
            }
            if (registerElements)
            {
                view.RegisterManagedUIElements(this, id);
            }
            return view;
        }

        public void RegisterManagedUIElement(EventSources source, Transform element, int id)
        {
            _managedElements[new ComplexKey<EventSources>(source, id)] = element;
        }

        internal Transform GetManagedUIElement(EventSources source, int id)
        {
            Transform element;
            return _managedElements.TryGetValue(new ComplexKey<EventSources>(source, id), out element) ? element : null;
        }

        /// <summary>
        /// Works only after Show has set the localization manager.
        /// </summary>
        protected string GetLocalizedString(string key)
        {
            return _localizationManager.GetValue(key);
        }

        public virtual bool EscapeClick()
        {
            // Returns false to report that the escape was not handled.
            if (BlockEscape)
            {
                return false;
            }
            Close(LogicAtomWindowResult.Undefined);
            return true;
        }

        public void Hide()
        {
            SetHidden(true);
        }

        internal void SetHidden(bool isHidden)
        {
            IsHidden = isHidden;
            foreach (var view in _views)
            {
                // Unity's bool check on objects skips views that were already destroyed.
                if (view)
                {
                    view.gameObject.SetActive(!isHidden);
                }
            }
            // The UI manager recomputes its top window after every change of visibility.
            UIManager.UpdateTopWindow();
        }

        public void Close(LogicAtomWindowResult result = LogicAtomWindowResult.Undefined)
        {
            // Later calls do nothing, so the close events fire once per window.
            if (IsClosed)
            {
                return;
            }
            IsClosed = true;
            // The UI manager is told first, before the subclass cleanup and the closing of views.
            UIManager.HandleBeforeClose(this);
            OnClose();
            foreach (var view in _views)
            {
                // Only root views get CloseView, but the list is then cleared of every view.
                if (view && view.IsRootView)
                {
                    view.CloseView();
                }
            }
            _views.Clear();
            var args = new EventArgsGeneric<IWindow, LogicAtomWindowResult>(this, result);
            // CloseWindow listeners run before AfterCloseWindow listeners, and both get the same
            // arguments.
            CloseWindow?.Invoke(this, args);
            AfterCloseWindow?.Invoke(this, args);
        }

        protected virtual void OnClose()
        {
        }
    }
}
