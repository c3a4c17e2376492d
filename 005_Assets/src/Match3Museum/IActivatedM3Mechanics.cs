/*
 * Declares enabling, disabling and resetting a match-three mechanic.
 */
namespace Match3Museum
{
   public interface IActivatedM3Mechanics
   {
      void Enable();
      void Disable();
      void Reset();
   }
}
