/*
 * Adds an optional identifier step before the To choice on a two-parameter factory binding.
 */
namespace Zenject
{
    public class FactoryToChoiceIdBinder<TParam1, TParam2, TContract> :
        FactoryToChoiceBinder<TParam1, TParam2, TContract>
    {
        public FactoryToChoiceIdBinder(BindInfo bindInfo, FactoryBindInfo factoryBindInfo)
            : base(bindInfo, factoryBindInfo)
        {
        }

        /// <summary>
        /// Records the id on the shared bind info and returns this binder, so the To choices remain
        /// available next.
        /// </summary>
        public FactoryToChoiceBinder<TParam1, TParam2, TContract> WithId(object identifier)
        {
            BindInfo.Identifier = identifier;
            return this;
        }
    }
}
