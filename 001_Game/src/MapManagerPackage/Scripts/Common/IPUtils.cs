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

        /// <summary>
        /// The countries of the EEA, Switzerland and the United Kingdom.
        /// </summary>
        static IPUtils()
        {
            GDPRTwoLetterCountries = new List<string>
            {
                "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT",
                "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS", "LI", "NO", "CH", "GB"
            };
        }

        /// <summary>
        /// An unknown country asks for consent.
        /// </summary>
        public static bool IsGDPRCountry()
        {
            var country = GetCountryByIP();
            return country == null || GDPRTwoLetterCountries.Contains(country.ToUpperInvariant());
        }

        /// <summary>
        /// The game names no lookup address, so no request is made and the country stays unknown.
        /// </summary>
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
