/*
 * Serializable description of a bundle server set in the inspector: a key, a URL and a divider
 * character, each exposed read-only.
 */
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class BundleServerInfo
    {
        [SerializeField]
        private string _serverKey;
        [SerializeField]
        private string _serverUrl;
        [SerializeField]
        private char _serverNameDivider;

        public string ServerKey => _serverKey;

        public string ServerUrl => _serverUrl;

        public char ServerNameDivider => _serverNameDivider;
    }
}
