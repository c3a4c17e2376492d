/*
 * Declares a coming soon window that takes a continue flag and two description keys.
 */
namespace Match3Museum
{
    public interface IGalleryComingSoonWindow { 
        void SetCanContinue(bool canContinue);

        void SetDescription(string descriptionKey);

        void SetContinueDescription(string descriptionKey);
    }
}
