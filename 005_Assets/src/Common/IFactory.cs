/*
 * A generic factory that builds a reference-type Result from a struct key and optional extra
 * arguments.
 */
namespace Common {
	public interface IFactory<Result, LogicAtom> where Result : class where LogicAtom : struct {
		Result Create(LogicAtom type, params object[] args);
	}
}
