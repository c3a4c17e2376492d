/*
 * Any object that carries a read-write int Index.
 */
namespace Common {
	public interface IIndexedObject {
		int Index { get; set; }
	}
}
