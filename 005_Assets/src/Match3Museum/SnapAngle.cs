/*
 * Snap angle choices: straight at 0 degrees or diagonal at 45.
 */
namespace Match3Museum
{
    public enum SnapAngle
    {
        Straight_0_Degrees,
        Diagonal_45_Degrees
    }
}
