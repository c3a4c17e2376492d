namespace LocalizationSystem.Tools
{
    /// <summary>
    /// No member is named in code.
    /// </summary>
    public enum LocalizationPopupDrawState
    {
    }
}
