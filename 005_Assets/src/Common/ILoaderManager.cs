using System;

namespace Common
{
    /// <summary>
    /// Collects commands and runs them in order once StartLoader is called; LoaderDone follows the
    /// last one.
    /// </summary>
    public interface ILoaderManager
    {
        event EventHandler LoaderDone;

        void AddCommand(ICommand command);

        void StartLoader(LoaderMode mode);
    }
}
