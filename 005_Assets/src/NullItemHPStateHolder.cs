/// <summary>
/// No-op HP state holder, shared through one static instance, whose SetHp ignores the value given.
/// </summary>
public class NullItemHPStateHolder : IItemHPStateHolder
{
    public static NullItemHPStateHolder Instance = new NullItemHPStateHolder();

    public void SetHp(int hp) { }
}
