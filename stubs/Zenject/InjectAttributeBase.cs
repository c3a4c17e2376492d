// Stand-in for Zenject's InjectAttributeBase and ZenjectException (outside library).
using System;

namespace Zenject
{
    public abstract class InjectAttributeBase : Attribute
    {
        public object Id { get; set; }
        public bool Optional { get; set; }
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message)
            : base(message)
        {
        }
    }
}
