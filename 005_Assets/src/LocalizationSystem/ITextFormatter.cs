/*
 * Contract for turning a text string into its formatted form.
 */
namespace LocalizationSystem
{
    public interface ITextFormatter
    {
        string FormatText(string text);
    }
}
