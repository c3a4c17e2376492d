/*
 * Write-only settings for an ExecuteHandler's frame-based and time-based start, repeat frequency
 * and repeat flags, plus the handler itself.
 */
namespace Fungus
{
    public interface IExecuteHandlerConfigurator
    {
        int UpdateExecuteStartOnFrame { set; }
        int UpdateExecuteRepeatFrequency { set; }
        bool UpdateExecuteRepeat { set; }

        float TimeExecuteStartAfter { set; }
        float TimeExecuteRepeatFrequency { set; }
        bool TimeExecuteRepeat { set; }

        ExecuteHandler Component { get; }
    }
}
