/*
 * View that shows one news text in a Text field. It is neither a root view nor destroyable,
 * registers no event sources, and Release closes it with CloseView.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Common;
using System;

namespace Match3Museum
{
    public class NewsVisual : BaseView
    {
        [SerializeField]
        private Text _name;

        public override bool IsRootView { get { return false; } }
        public override bool IsDestroyable { get { return false; } }

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {

        }
        public override void RegisterManagedUIElements(IWindow owner)
        {

        }

        public void Init(String text)
        {
            _name.text = text;
        }

        public void Release(UIBinder<EventSources> binder)
        {
            this.CloseView();
        }
    }
}
