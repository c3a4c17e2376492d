namespace Assets.IxdeDex.Shared.Common
{
    using System;

    /// <summary>
    /// The text form of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class InfoAttribute : Attribute
    {
        public InfoAttribute(string info)
        {
            Info = info;
        }

        public string Info { get; private set; }
    }
}
