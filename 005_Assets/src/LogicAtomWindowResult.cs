public enum LogicAtomWindowResult
{
    Undefined
}
