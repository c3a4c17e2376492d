/// <summary>
/// Extra wheel win kinds with explicit codes: extra_pack 1, discount 2.
/// </summary>
public enum WheelWinExt
{
    Undefined = 0,

    extra_pack = 1,

    discount = 2,

}
