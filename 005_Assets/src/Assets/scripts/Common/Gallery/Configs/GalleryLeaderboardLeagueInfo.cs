using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
	/// <summary>
	/// Класс для описания сущности лидерборда, который представлен в галерее
	/// </summary>
	[Serializable]
	public class GalleryLeaderboardLeagueInfo
	{
		/// <summary>
		/// Номер лиги
		/// </summary>
		public int Id
		{
			get { return _id; }
		}

		/// <summary>
		/// Имя картинки
		/// </summary>
		public string ImageName
		{
			get { return _imageName; }
		}

		/// <summary>
		/// Ключ для поиска локализаций, которые используются в конкретной лиге
		/// </summary>
		public string LocalizationKey
		{
			get { return _localizationKey; }
		}

		/// <summary>
		/// Private fields are exposed to Unity serialization so the league list can be filled in
		/// the inspector.
		/// </summary>
		[SerializeField] private int _id;
		[SerializeField] private string _imageName;
		[SerializeField] private string _localizationKey;
	}
}
