/// <summary>
/// No-op animator holder reached through one shared static instance; every member returns without
/// doing anything.
/// </summary>
public class NullItemAnimatorHolder : IItemAnimatorHolder
{
    public static NullItemAnimatorHolder Instance = new NullItemAnimatorHolder();

    public void SetAnimation(int hashAnimation) { }
    public void SetSpecialAnimation(string specialAnimation) { }
    public void Init() { }
    public void Reset() { }
}
