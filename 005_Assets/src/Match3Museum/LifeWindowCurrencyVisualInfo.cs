/*
 * A read-only pairing, set in the inspector, of a currency type with the sprite shown for it in
 * the life window.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class LifeWindowCurrencyVisualInfo
    {
        [SerializeField] private CurrencyItemType _currencyItemType;
        [SerializeField] private Sprite _correspondingSprite;

        public Sprite CorrespondingSprite => _correspondingSprite;
        public CurrencyItemType CurrencyItemType => _currencyItemType;
    }
}
