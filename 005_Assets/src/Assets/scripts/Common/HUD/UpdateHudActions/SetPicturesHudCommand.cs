/*
 * HUD commands for the gallery. One sets the picture items on the HUD and binds a choose-picture
 * button action for each item. The other two show or hide the gallery tips animation. Each command
 * stores its arguments when it is built and acts on the HUD view only when Do is called.
 */
using Common;
using Match3Museum;
using System;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetPicturesHudCommand : BaseUpdateHudCommand
    {
        private readonly HUDPictureItemDescription[] _pictures;
        private readonly IUIBinder<EventSources> _binder;
        private readonly Func<string, string, bool> _buttonValidation;
        private readonly Action<int> _buttonAction;

        public SetPicturesHudCommand(IHud hudView, HUDPictureItemDescription[] pictures, IUIBinder<EventSources> binder, Func<string, string, bool> buttonValidation, Action<int> buttonAction) : base(hudView)
        {
            _pictures = pictures;
            _binder = binder;
            _buttonValidation = buttonValidation;
            _buttonAction = buttonAction;
        }

        public override void Do()
        {
            _hudView.SetPictures(_pictures);
            for (int i = 0; i < _pictures.Length; i++)
            {
                // Each picture gets one BindAction call with the loop index. For three pictures
                // the indexes passed are 0, 1 and 2, and the validation and action are the same on
                // every call.
                _binder.BindAction(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, _buttonValidation, _buttonAction, i, null);
            }
        }
    }

    public class HideGalleryTipsAnimationHudCommand : BaseUpdateHudCommand
    {
        public HideGalleryTipsAnimationHudCommand(IHud hudView) : base(hudView)
        { }

        public override void Do()
        {
            _hudView.HideGalleryTipsAnimation();
        }
    }

    public class ShowGalleryTipsAnimationHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _immediately;

        /// <summary>
        /// immediately defaults to false and is passed unchanged to ShowGalleryTipsAnimation.
        /// </summary>
        public ShowGalleryTipsAnimationHudCommand(IHud hudView,  bool immediately = false) : base(hudView)
        {
            _immediately = immediately;
        }

        public override void Do()
        {
            _hudView.ShowGalleryTipsAnimation(_immediately);
        }
    }
}
