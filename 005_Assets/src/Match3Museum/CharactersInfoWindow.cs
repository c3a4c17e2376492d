/*
 * View for the modal character info popup. The controller fills both images and the name and
 * description labels through the setters, and the close button is handed to the binder as the
 * window's close event source. OnDestroy drops both sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
	// Представление окна информации о персонаже.
	public class CharactersInfoWindow : BaseView, ICharactersInfoWindow
	{
		#region inspector

		[SerializeField]
		private Button _close;
		[SerializeField]
		private Image _characterImage;
		[SerializeField]
		private Image _characterPhotos;

		[SerializeField]
		private ComponentLocalizator _descriptionLabel;
		[SerializeField]
		private ComponentLocalizator _characterNameLabel;
		#endregion

		#region BaseView

		/// <summary>
		/// The button is always bound with id 0, whatever id is passed in.
		/// </summary>
		public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
		{
			binder.BindSource(
				EventSources.WND_CHARACTERS_INFO_CLOSE, new ButtonEventSource(_close), 0);
		}

		public override void RegisterManagedUIElements(IWindow owner)
		{
		}

		public void SetCharacterImage(Sprite sprite)
		{
			_characterImage.sprite = sprite;
		}

		public void SetCharacterPhotosImage(Sprite sprite)
		{
			_characterPhotos.sprite = sprite;
		}

		public void SetCharacterNameKey(string key)
		{
			_characterNameLabel.SetKeyWithParams(key);
		}

		public void SetCharacterDescriptionKey(string key)
		{
			_descriptionLabel.SetKeyWithParams(key);
		}

		/// <summary>
		/// Clearing the sprites leaves the destroyed images holding no reference to the loaded
		/// resources.
		/// </summary>
		private void OnDestroy()
		{
			_characterImage.sprite = null;
			_characterPhotos.sprite = null;
		}
		#endregion
	}
}
