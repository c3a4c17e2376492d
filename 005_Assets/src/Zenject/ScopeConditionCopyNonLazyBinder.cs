/*
 * Fluent step that writes the lifetime scope into the shared BindInfo and then exposes the
 * condition methods of its base.
 */
using ModestTree;

namespace Zenject
{
	public class ScopeConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
	{
		public ScopeConditionCopyNonLazyBinder(BindInfo bindInfo)
			: base(bindInfo)
		{
		}

		public ConditionCopyNonLazyBinder AsSingle()
		{
			return AsSingle(null);
		}

		public ConditionCopyNonLazyBinder AsSingle(object concreteIdentifier)
		{
			// Fails when a concrete identifier is already set, for example by an earlier
			// AsSingle(id).
			Assert.IsNull(BindInfo.ConcreteIdentifier);

			BindInfo.Scope = ScopeTypes.Singleton;
			BindInfo.ConcreteIdentifier = concreteIdentifier;
			return this;
		}

		public ConditionCopyNonLazyBinder AsCached()
		{
			BindInfo.Scope = ScopeTypes.Cached;
			return this;
		}

		public ConditionCopyNonLazyBinder AsTransient()
		{
			BindInfo.Scope = ScopeTypes.Transient;
			return this;
		}
	}
}
