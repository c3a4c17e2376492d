/*
 * Tracks items by string id, answers whether one is passed, and exposes ParallelPassed carrying an
 * id.
 */
using System;

namespace Common
{
    public interface IParallelsController
    {
        event EventHandler<EventArgsGeneric<string>> ParallelPassed;
        bool IsParallelPassed(string id);
        void CompleteItem(string id);
        void AddItem(string id);
    }
}
