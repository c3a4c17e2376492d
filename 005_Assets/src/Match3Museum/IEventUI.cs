namespace Match3Museum
{
    /// <summary>
    /// An event's button on the HUD, with the time its event has left.
    /// </summary>
    public interface IEventUI
    {
        EventSources EventSources { get; }

        UnityEngine.UI.Button Button { get; }

        void Show();

        void Hide();

        void SetTimeLeft(string time);
    }
}
