/*
 * Thin wrappers over Uri.EscapeDataString and Uri.UnescapeDataString for percent-encoding URL
 * data.
 */
using LitJson;
using System;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class WebUtility
    {
        public static string EscapeString(string stringToEscape)
        {
            return Uri.EscapeDataString(stringToEscape);
        }
        public static string UnescapeString(string stringToUnescape)
        {
            return Uri.UnescapeDataString(stringToUnescape);
        }
    }
}
