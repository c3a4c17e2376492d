/*
 * Contract for turning a culture name string into a corrected name.
 */
namespace LocalizationSystem.CultureGetters
{
    public interface ICultureNameCorrector
    {
        string CorrectName(string oldName);
    }
}
