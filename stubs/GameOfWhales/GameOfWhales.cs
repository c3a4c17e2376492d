// Stand-in for the GameOfWhales offers SDK and the game's manager over it (not rebuilt): a plain
// stand-in that plans and shows no special offer.
using System;
using Common;

namespace Match3Museum
{
    public class SpecialOffer
    {
        public string id;
    }

    public class SpecialOfferInfo
    {
        public SpecialOffer offer;
    }

    public interface IGameOfWhalesManager
    {
        event EventHandler<EventArgsGeneric<SpecialOfferInfo>> SpecialOfferShowingPlanned;
    }

    public class GameOfWhalesManager : IGameOfWhalesManager
    {
        public event EventHandler<EventArgsGeneric<SpecialOfferInfo>> SpecialOfferShowingPlanned
        {
            add { }
            remove { }
        }
    }
}
