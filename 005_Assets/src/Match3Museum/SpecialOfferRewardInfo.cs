/*
 * Pairs a special offer with the currency pack it grants; both are set once in the constructor and
 * are read-only from outside.
 */
using Match3Museum;

namespace Match3Museum
{
    public class SpecialOfferRewardInfo
    {     
        public SpecialOfferRewardInfo(SpecialOffer specialOffer, Common.CurrencyPack reward)
        {
            SpecialOffer = specialOffer;
            Reward = reward;
        }

        public SpecialOffer SpecialOffer { get; private set; }
        public Common.CurrencyPack Reward { get; private set; }

        /// <summary>
        /// Returns the offer's id unchanged, so it throws if the constructor received a null offer.
        /// </summary>
        public string GetDateId()
        {
            return SpecialOffer.id;
        }     
    }
}
