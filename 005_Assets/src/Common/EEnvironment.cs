/*
 * Build environments with the explicit values 0, 1 and 2.
 */
namespace Common {
	public enum EEnvironment {
		Development		= 0,
		Test			= 1,
		Production		= 2
	}
}
