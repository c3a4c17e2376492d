/*
 * Shows or hides the mask and lends shapes by type, taken back through ReturnShape.
 */
namespace Common
{
    public interface IMaskUIController
    {
        void Initialize();

        void Show();

        void Hide();

        IMaskShape GetShape(TypeOfShape circle);

        void ReturnShape(IMaskShape shape);
    }
}
