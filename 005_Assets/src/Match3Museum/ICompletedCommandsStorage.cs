/*
 * Records completed commands: marked and queried by description, but cleared by command name
 * alone.
 */
using Common;

namespace Match3Museum
{
    public interface ICompletedCommandsStorage
    {
        bool GetIsCommandCompleted(CommandDescription commandDescription);

        void MarkCommandAsCompleted(CommandDescription commandDescription);

        void ResetCommandMarkAsCompleted(string commandName);
    }
}
