/*
 * Builds an ICsaPack for the given directory.
 */
namespace CSA {
	public interface ICsaPackFactory {
		ICsaPack BuildCsaPack(string directory);
	}
}
