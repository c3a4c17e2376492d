/*
 * Declares a loader with a LoadVariables call, a VariablesLoaded event, and a flag for silent
 * bundle downloading.
 */
using System;

namespace Match3Museum
{
    public interface IAppleReviewUtils
    {
        event EventHandler VariablesLoaded;
        bool IsBundleDownloadingSilently { get; }
        void LoadVariables();
    }
}
