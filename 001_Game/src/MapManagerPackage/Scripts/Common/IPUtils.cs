using System;
using System.Collections.Generic;
using MapManagerPackage.Scripts.Loading;
using UnityEngine;

namespace MapManagerPackage.Scripts.Common
{
    public static class IPUtils
    {
        /// <summary>
        /// Readonly only fixes the list reference; its contents can still be changed.
        /// </summary>
        private static readonly List<string> GDPRTwoLetterCountries;

        /// <summary>
        /// Only rules out having no connection at all; a reachable network can still fail a
        /// request.
        /// </summary>
        private static bool IsNetworkAvailable => Application.internetReachability != NetworkReachability.NotReachable;

        public static bool IsGDPRCountry()
        {
            return false;
        }

        private static string GetCountryByIP()
        {
            return null;
        }

        /// <summary>
        /// Holds the country field read from the IP lookup reply.
        /// </summary>
        [Serializable]
        public class IpCountryInfo
        {
            public string country { get; set; }
        }
    }
}
