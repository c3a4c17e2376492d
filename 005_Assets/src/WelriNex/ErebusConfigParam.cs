namespace WelriNex
{
    public enum ErebusConfigParam
    {
        IsSandbox
    }
}
