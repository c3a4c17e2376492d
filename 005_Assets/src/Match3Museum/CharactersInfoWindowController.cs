/*
 * Controls the modal character info popup. Show runs the base setup, creates the view on the popup
 * layer, then reads the Character entry from args; its string form prefixes two sprite resource
 * names and two localization keys. A missing entry or a close click closes the window with an
 * Undefined result.
 */
using LocalizationSystem;
using Common;
using System.Collections.Generic;

namespace Match3Museum
{
	// Контроллер окна информации о персонаже.
	public class CharactersInfoWindowController : Window
	{
		#region fields

		private readonly IResourcesManager _resourcesManager;
		private ICharactersInfoWindow _window;

		#endregion

		#region constrctor

		public CharactersInfoWindowController(LogicAtomWindow windowType, IResourcesManager resourcesManager)
		{
			_resourcesManager = resourcesManager;
		}

		#endregion

		#region implemented members

		public override bool IsModal
		{
			get { return true; }
		}

		public override LogicAtomWindow TypeWindow
		{
			get { return LogicAtomWindow.CHARACTERS_INFO_WINDOW; }
		}

		public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
		{
			base.Show(binder, localizationManager, args);

			// The view is created before args are checked, so it exists even when the window
			// closes straight away.
			_window = CreateView<CharactersInfoWindow>(binder, "CharactersInfoWindow", GUILayer.Popups);

			if (!args.ContainsKey(TypeOfParam.Character))
			{
				Close(LogicAtomWindowResult.Undefined);
			}
			else
			{
				SetCharacter(args[TypeOfParam.Character].ToString());
			}
		}

		protected override void OnBindAction(UIBinder<EventSources> binder)
		{
			// The condition always returns true, so every close click reaches OnClickClose.
			binder.BindAction(
				EventSources.WND_CHARACTERS_INFO_CLOSE, (p1,p2) => true, OnClickClose);
		}

		#endregion

		#region methods

		private void OnClickClose(int obj)
		{
			Close(LogicAtomWindowResult.Undefined);
		}

		/// <summary>
		/// For example, "hero" loads sprites "hero_lore_character_image" and
		/// "hero_lore_character_photos_image" and sets keys "hero_lore_character_name" and
		/// "hero_lore_character_description".
		/// </summary>
		private void SetCharacter(string character)
		{
			_window.SetCharacterImage(_resourcesManager.LoadResource<UnityEngine.Sprite>($"{character}_lore_character_image"));
			_window.SetCharacterPhotosImage(_resourcesManager.LoadResource<UnityEngine.Sprite>($"{character}_lore_character_photos_image"));

			_window.SetCharacterNameKey($"{character}_lore_character_name");
			_window.SetCharacterDescriptionKey($"{character}_lore_character_description");
		}

		#endregion
	}

}
