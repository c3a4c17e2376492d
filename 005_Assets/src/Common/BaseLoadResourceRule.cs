/*
 * Builds and holds the load rules of resource items. Create picks the subclass from the rule type,
 * then stores that type and the raw parameter strings on the new rule. Each subclass's IsFit then
 * judges a LoadResourceContext using those parameters.
 */
namespace Common
{
    /// <summary>
    /// A rule of a resource item: the item's bundle is needed while the rule fits the context.
    /// </summary>
    public abstract class BaseLoadResourceRule
    {
        protected string[] _Parameters;

        public LoadResourceRuleTypes LoadResourceRuleType { get; private set; }

        public string[] Parameters
        {
            // Hands out the stored array itself, so changes made by a caller show in the rule.
            get { return _Parameters; }
        }

        public abstract bool IsFit(LoadResourceContext context);

        public static BaseLoadResourceRule Create(LoadResourceRuleTypes type, string[] parameters)
        {
            BaseLoadResourceRule rule;
            switch (type)
            {
                case LoadResourceRuleTypes.ByNarrativeLocation:
                    rule = new ByNarrativeLocationLoadResourceRule();
                    break;
                case LoadResourceRuleTypes.ByGalleryFloor:
                    rule = new ByGalleryFloorLoadResourceRule();
                    break;
                // Any type other than the two named cases, ByEvent included, becomes an event
                // rule.
                default:
                    rule = new ByEventLoadResourceRule();
                    break;
            }
            // Type and parameters are set after construction, so a subclass constructor sees null
            // parameters.
            rule.LoadResourceRuleType = type;
            rule._Parameters = parameters;
            return rule;
        }
    }
}
