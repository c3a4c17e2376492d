namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        public int PlayerLevel { get; private set; } = 1;
    }
}
