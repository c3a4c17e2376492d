/*
 * Lists the kinds of interactive-object event, and because Undefined is zero it is the value an
 * unset field holds by default.
 */
namespace Swaps.Interactive {
    public enum InteractiveObjectsEvents {
        Undefined = 0,
        Click = 1,
    }
}
