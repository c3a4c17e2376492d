using System;

namespace Assets.SyleLin.Interfaces
{
    /// <summary>
    /// The name an event parameter or value is sent under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UMDOriginalNameAttribute : Attribute
    {
        public UMDOriginalNameAttribute(string originalName)
        {
            OriginalName = originalName;
        }

        public string OriginalName { get; private set; }
    }
}
