/*
 * Holds fixed error message texts in private static readonly fields and exposes each through a
 * get-only static property, so callers can read a message but cannot replace it.
 */
using UnityEngine;

namespace Assets.SyleLin.Infrastructure.Shared
{
    public static class UCP_ErrorMessages
    {
        #region Private Fields
        
        /// <summary>
        /// The four messages in this group share a "UCP:" prefix, while the init message below has
        /// none.
        /// </summary>
        private static readonly string _errorNoActionForEvent = "UCP: No action for this Application Event";
        
        private static readonly string _errorNoActionForUnknownEvent = "UCP: Unknown type of Application Event";
        
        private static readonly string _errorNoValidApplicationEventIdentifier =
            "UCP: No valid Application Event Identifier";
        
        private static readonly string _errorDependenciesAreNull = "UCP: External dependencies are null";
        
        private static readonly string _errorInitInstanceNotCalled =
            "At first it requires to init  by InitInstance static method.";
		
        #endregion

        #region Public Properties

        /// <summary>
        /// Each property returns its backing field directly, so every read yields the same string
        /// instance.
        /// </summary>
        public static string ErrorNoActionForEvent => _errorNoActionForEvent;

        public static string ErrorNoActionForUnknownEvent => _errorNoActionForUnknownEvent;

        public static string ErrorNoValidApplicationEventIdentifier => _errorNoValidApplicationEventIdentifier;
        
        public static string ErrorDependenciesAreNull => _errorDependenciesAreNull;

        public static string ErrorInitInstanceNotCalled => _errorInitInstanceNotCalled;
        
        #endregion
    }
}
