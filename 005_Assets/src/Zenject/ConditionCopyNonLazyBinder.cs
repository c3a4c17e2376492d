/*
 * Fluent binder step that stores a predicate on the shared BindInfo to limit which injection
 * requests the binding serves. It then returns itself so copy and non-lazy options can follow.
 * Each When call replaces any earlier condition instead of combining with it.
 */
using System;
using System.Linq;
using ModestTree;

namespace Zenject
{
    public class ConditionCopyNonLazyBinder : CopyNonLazyBinder
    {
        public ConditionCopyNonLazyBinder(BindInfo bindInfo)
            : base(bindInfo)
        {
        }

        public CopyNonLazyBinder When(BindingCondition condition)
        {
            BindInfo.Condition = condition;
            return this;
        }

        public CopyNonLazyBinder WhenInjectedIntoInstance(object instance)
        {
            return When(r => ReferenceEquals(r.ObjectInstance, instance));
        }

        public CopyNonLazyBinder WhenInjectedInto(params Type[] targets)
        {
            // Matches when the requesting type equals or derives from any listed type. A request
            // with no ObjectType never matches.
            return When(r => targets.Where(x => r.ObjectType != null && r.ObjectType.DerivesFromOrEqual(x)).Any());
        }

        public CopyNonLazyBinder WhenInjectedInto<T>()
        {
            return When(r => r.ObjectType != null && r.ObjectType.DerivesFromOrEqual<T>());
        }

        public CopyNonLazyBinder WhenNotInjectedInto<T>()
        {
            // Unlike WhenInjectedInto, a null ObjectType counts as a match here.
            return When(r => r.ObjectType == null || !r.ObjectType.DerivesFromOrEqual<T>());
        }
    }
}
