/*
 * Two kinds of level objective, named accumulate and weight.
 */
namespace Match3
{
    public enum TypeObjective
    {
        accumulate,
        weight
    }
}
