/*
 * Declares an effect item that holds ItemProperties and is updated with its parent slot and a
 * workers manager.
 */
using Common;

namespace Match3
{

    public interface IFxItem
    {
        ItemProperties Properties { get; set; }
        void Update(ISlot parentSlot, IWorkersManager manager);
    }
}
