/*
 * Options for which Fungus variable module to use, the six comparison operators, and shared
 * constants: an executing icon fade time, a version number and a default block name.
 */
namespace Fungus
{
    public enum FungusModuleOptions
    {
        UseGlobalVariables,
        UseFungusVariable,
        NoFungusModule
    }

    public enum CompareOperator
    {
        Equals,
        NotEquals,
        LessThan,
        GreaterThan,
        LessThanOrEquals,
        GreaterThanOrEquals
    }

    public static class FungusConstants
    {
        public const float ExecutingIconFadeTime = 0.5f;

        public const int CurrentVersion = 1;

        public const string DefaultBlockName = "New Block";
    }
}
