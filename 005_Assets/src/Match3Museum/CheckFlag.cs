namespace Match3Museum
{
    /// <summary>
    /// A check on a flag that derived checks set when their event happens; the flag is compared
    /// with the configured value, so value true passes once it is set.
    /// </summary>
    public abstract class CheckFlag : CheckBase
    {
        protected bool _flag;

        protected CheckFlag(CheckData checkData) : base(checkData)
        {
        }

        public override bool Passed()
        {
            return PassedWith(_flag);
        }
    }
}
