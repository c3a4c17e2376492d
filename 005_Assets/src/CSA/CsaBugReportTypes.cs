/*
 * Bug report kinds, where Undefined is 0 and so is the default for an unset value.
 */
namespace CSA {
	public enum CsaBugReportTypes {
		Undefined,
		Manual,
		Auto,
		Exception,
	}
}
