/*
 * A Zenject binding step that decides which concrete type a non-generic binding produces. The
 * constructor defaults to binding the contract types to themselves. A To overload then replaces
 * that choice with explicit concrete types, either listed directly or gathered by a convention
 * selector. Each method returns this same binder as a FromBinderNonGeneric so the chain can go on
 * to a From choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;

namespace Zenject
{
    public class ConcreteBinderNonGeneric : FromBinderNonGeneric
    {
        public ConcreteBinderNonGeneric(
            BindInfo bindInfo, BindFinalizerWrapper finalizerWrapper)
            : base(bindInfo, finalizerWrapper)
        {
            ToSelf();
        }

        public FromBinderNonGeneric ToSelf()
        {
            // ToSelf is valid only while the choice is still Self, so it cannot follow a To call
            // that has switched the choice to Concrete.
            Assert.IsEqual(BindInfo.ToChoice, ToChoices.Self);

            // A self binding has to be given an explicit scope later in the chain.
            BindInfo.RequireExplicitScope = true;

            // The default finalizer builds each instance new through a TransientProvider, using
            // the binding's stored arguments, concrete identifier and context info.
            SubFinalizer = new ScopableBindingFinalizer(
                BindInfo, SingletonTypes.FromNew, null,
                (container, type) => new TransientProvider(
                    type, container, BindInfo.Arguments, BindInfo.ConcreteIdentifier,
                    BindInfo.ContextInfo));

            return this;
        }

        public FromBinderNonGeneric To<TConcrete>()
        {
            return To(new Type[] { typeof(TConcrete) });
        }

        public FromBinderNonGeneric To(params Type[] concreteTypes)
        {
            return To((IEnumerable<Type>)concreteTypes);
        }

        public FromBinderNonGeneric To(IEnumerable<Type> concreteTypes)
        {
            // Every concrete type must derive from every contract type; a mismatch is handled
            // according to InvalidBindResponse.
            BindingUtil.AssertIsDerivedFromTypes(concreteTypes, BindInfo.ContractTypes, BindInfo.InvalidBindResponse);

            BindInfo.ToChoice = ToChoices.Concrete;
            BindInfo.ToTypes = concreteTypes.ToList();

            return this;
        }

        public FromBinderNonGeneric To(Action<ConventionSelectTypesBinder> generator)
        {
            var conventionBindInfo = new ConventionBindInfo();

            // This is set before the generator runs, so types the convention picks that do not fit
            // the contracts are skipped rather than failing the binding.
            BindInfo.InvalidBindResponse = InvalidBindResponses.Skip;

            generator(new ConventionSelectTypesBinder(conventionBindInfo));

            BindInfo.ToChoice = ToChoices.Concrete;
            BindInfo.ToTypes = conventionBindInfo.ResolveTypes();

            return this;
        }
    }
}
