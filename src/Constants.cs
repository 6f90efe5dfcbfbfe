using System;

namespace DralaDex
{
    public static class Constants
    {
        /// <summary>
        /// The decoding server's base address; the setting DRALADEX_SERVER replaces it.
        /// </summary>
        private static string Server => Environment.GetEnvironmentVariable("DRALADEX_SERVER") ?? "http://203.0.113.10";

        public static string UrlDecodeService => Server + "/decode";

        public static string UrlImageProducts => Server + "/RALRIREX_file/image_products/";
    }
}
