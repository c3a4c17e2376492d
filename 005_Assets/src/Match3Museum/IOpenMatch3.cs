/*
 * Single-call contract taking three booster selection flags and a retry-mode flag.
 */
namespace Match3Museum
{
    public interface IOpenMatch3
	{
        void Execute(bool isSelectedBomb, bool isSelectedLightning, bool isSelectedBombLightning, bool isRetryMode);
	}
}
