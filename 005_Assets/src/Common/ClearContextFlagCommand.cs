/*
 * Calls Clear on the shared context when run, then completes at once; the reset state puts it
 * right after its log command.
 */
using Assets.scripts.Common.States;

using Common;

namespace Common
{
public class ClearContextFlagCommand : Command
{
    private readonly IContext _context;

    public ClearContextFlagCommand(IContext context)
    {
        _context = context;
    }

    public override void Do()
    {
        _context.Clear();
        OnDone();
    }
}
}
