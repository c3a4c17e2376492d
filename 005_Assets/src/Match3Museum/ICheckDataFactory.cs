/*
 * Declares a factory that builds a CheckBase from CheckData.
 */
namespace Match3Museum
{
    public interface ICheckDataFactory
    {
        CheckBase CreateCheck(CheckData data);
    }
}
