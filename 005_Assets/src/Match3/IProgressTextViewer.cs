/*
 * Declares a view that receives a progress string through SetProgressText.
 */
namespace Match3
{
    public interface IProgressTextViewer
    {
        void SetProgressText(string text);
    }
}
