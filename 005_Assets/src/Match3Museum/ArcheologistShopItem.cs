 // This class was generated automatically
 
 using UnityEngine;
 
 namespace Match3Museum
 {
     /// <summary>
     /// Shop pack item whose analytics type is fixed when it is constructed.
     /// </summary>
     public class ArcheologistShopItem : ShopItemWithFlagsBase
     {
         public ArcheologistShopItem() {
             AnalyticsType = "archeologist_pack";
         }
 
         public override ShopProductType ShopProductType {
             get { return ShopProductType.ShopPack; }
         }
 
         /// <summary>
         /// Returns true whatever the item's state, so this pack is flagged to be shown as a
         /// reward.
         /// </summary>
         public override bool NeedToShowAsReward {
             get {
                 return true;
             }
         }
     }
 }
