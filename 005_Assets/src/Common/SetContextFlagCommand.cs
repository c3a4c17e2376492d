/*
 * Writes one boolean under a string key into the context when run, then completes at once; the
 * factory sets keys such as reset, prepared, launched and ended with it.
 */
using Assets.scripts.Common.States;

using Common;

namespace Common
{
public class SetContextFlagCommand : Command
{
    private readonly string _key;
    private readonly bool _value;
    private readonly IContext _context;

    public SetContextFlagCommand(string key, bool value, IContext context)
    {
        _key = key;
        _value = value;
        _context = context;
    }

    public override void Do()
    {
        _context.Set(_key, _value);
        OnDone();
    }
}
}
