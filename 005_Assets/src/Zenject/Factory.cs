/*
 * Zenject factory that takes two arguments. Create wraps each argument as a type-value pair, in
 * order, and passes the list to CreateInternal to build a TValue.
 */
using System;
using System.Collections.Generic;
using ModestTree;

namespace Zenject
{
    public class Factory<TParam1, TParam2, TValue> : PlaceholderFactory<TValue>, IFactory<TParam1, TParam2, TValue>, IFactory
    {
        public TValue Create(TParam1 param1, TParam2 param2)
        {
            var paramList = new List<TypeValuePair>();

            paramList.Add(InjectUtil.CreateTypePair(param1));
            paramList.Add(InjectUtil.CreateTypePair(param2));

            return CreateInternal(paramList);
        }

        /// <summary>
        /// The parameter types are listed in the same order Create adds its values: TParam1, then
        /// TParam2.
        /// </summary>
        protected sealed override IEnumerable<Type> ParamTypes
        {
            get
            {
                yield return typeof(TParam1);
                yield return typeof(TParam2);
            }
        }
    }
}
