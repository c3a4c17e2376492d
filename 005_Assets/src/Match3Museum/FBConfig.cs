/*
 * ScriptableObject asset holding settings edited in the inspector: two invite strings, a currency
 * reward, a fallback user sprite and a timeout float, each labelled there by its Header attribute.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class FBConfig : ScriptableObject
    {
        [Header("Ссылка на проект при приглашении друзей")]
        public string INVITE_FRIENDS_APP_URL = "https://games.example";

        [Header("Ссылка на превью картинку при приглашении друзей")]
        public string INVITE_FRIENDS_APP_IMAGE = "https://games.example/wp-content/uploads/2016/03/article_2.jpg";

        [Header("Золото за первый логин в фейсбук")]
        public CurrencyItem LoginCoins;

        [Header("Пустая картинка пользователя")]
        public Sprite UserDefaultPicture;

        [Header("Максимальное время инициализации")]
        public float timeout;
    }
}
