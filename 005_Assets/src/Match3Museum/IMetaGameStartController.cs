/*
 * Single-method contract for starting match-three from the meta game.
 */
namespace Match3Museum
{
	public interface IMetaGameStartController
    {
        void StartMatch3();
    }
}
