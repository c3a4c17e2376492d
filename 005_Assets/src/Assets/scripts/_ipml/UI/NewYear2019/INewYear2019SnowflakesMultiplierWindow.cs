namespace Assets.scripts._ipml.UI.NewYear2019
{
    /// <summary>
    /// The multiplier pop-up: the time left and the current multiplier.
    /// </summary>
    public interface INewYear2019SnowflakesMultiplierWindow
    {
        void SetTimeLeftInfo(string text);

        void SetMultiplier(int multiplier);
    }
}
