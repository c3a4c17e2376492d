/*
 * Builds a new modifier for a requested kind on each call, handing it the services it needs from
 * those injected once at construction. The character customization modifier gets the customization
 * manager and UI manager. The puzzle modifier gets the pictures controller, picture model, floor
 * holder, UI manager and scenarios queue. The factory keeps no state beyond these references.
 */
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Scenarios.Global;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public class NewItemsModifierFactory : INewItemsModifierFactory
    {
        private readonly ICharactersCustomizationManager _customizationManager;
        private readonly IUIManager _uiManager;
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IGalleryPictureModel _pictureModel;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IScenariosQueue _scenariosQueue;

        public NewItemsModifierFactory(ICharactersCustomizationManager customizationManager, IUIManager uiManager,
                                       IPlayerGalleryPicturesController picturesController,
                                       IGalleryPictureModel pictureModel, IGalleryFloorHolder floorHolder,
                                       IScenariosQueue scenariosQueue)
        {
            _customizationManager = customizationManager;
            _uiManager = uiManager;
            _picturesController = picturesController;
            _pictureModel = pictureModel;
            _floorHolder = floorHolder;
            _scenariosQueue = scenariosQueue;
        }

        public INewItemsModifier Create(NewItemsModifierTypes type)
        {
            switch (type)
            {
                case NewItemsModifierTypes.CharacterCustomization:
                    return new CharacterCustomizationNewItemsModifier(_customizationManager, _uiManager);
                case NewItemsModifierTypes.Puzzle:
                    return new PuzzleNewItemsModifier(_picturesController, _pictureModel, _floorHolder, _uiManager, _scenariosQueue);
                // Any other kind yields null, so callers must check the result before use.
                default:
                    return null;
            }
        }
    }
}
