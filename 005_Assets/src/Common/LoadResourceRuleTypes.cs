namespace Common
{
    public enum LoadResourceRuleTypes
    {
        ByEvent
    }
}
