/*
 * Declares a window that sets snowflakes text and toggles a don't give up state.
 */
namespace Match3Museum
{
    public interface IDontGiveUpWindow
    {
        void SetSnowflakesText(string text);
        void SetShowDontGiveUpState(bool state);
    }
}
