/*
 * Marks constructors, methods, properties, fields or parameters for Zenject injection, at most
 * once per target.
 */
namespace Zenject
{
    using System;

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class InjectAttribute : InjectAttributeBase
    {
        public InjectAttribute()
        {
        }
    }
}
