// The wider pharmacy system's session-wide values that the parts read and set.
using System;

namespace GlobalData
{
    public static class GlobalVariables
    {
        /// <summary>
        /// The last reply of the claims switch; cleared before each transmission.
        /// </summary>
        public static string ClaimResponse = "";
        /// <summary>
        /// The folder of the claims switch's relay client (tlsclient.exe, tlsrelay.properties, Request.txt, out.txt).
        /// </summary>
        public static string RSIDirectoryPath = "";
        /// <summary>
        /// The session's date.
        /// </summary>
        public static DateTime CurrentDate = DateTime.Today;
        /// <summary>
        /// The record id of the signed-in user; null when nobody is signed in.
        /// </summary>
        public static string UserRID;
    }
}
