namespace Match3Museum
{
    public interface IPlayerProgress
    {
        int PlayerLevel { get; }
    }
}
