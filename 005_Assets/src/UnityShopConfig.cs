/*
 * A ScriptableObject asset holding the pack-name lists for the most-popular and best-price tags,
 * the store name and the Android public key.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnityShopConfig : ScriptableObject
{
    /// <summary>
    /// Both getters return the serialized list instances directly, so changes made through them
    /// alter the loaded asset.
    /// </summary>
    public List<string> MostPopularTargetPackNamesList { get { return _mostPopularTargetPackNamesList; } }
    public List<string> BestPriceTargetPackNamesList { get { return _bestPriceTargetPackNamesList; } }

    [SerializeField]
    private List<string> _mostPopularTargetPackNamesList;
    [SerializeField]
    private List<string> _bestPriceTargetPackNamesList;

    public const string StoreName = "googleplay";

    /// <summary>
    /// The header labels this field in the Unity inspector. A value saved on the asset replaces the
    /// initializer.
    /// </summary>
    [Header("Публичный ключ андроида")]
    public string AndroidPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
}
