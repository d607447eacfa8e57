/*
 * Holds fixed interface strings; MainPage uses the CannotConnect pair for its connection-error
 * alert.
 */
namespace Norlight.Core
{
    public static class Texts
    {
        public const string NorwayLights = "NorwayLights";
        public const string CannotConnectTitle = "Cannot connect to NorwayLights";
        public const string CannotConnectMessage = "Please make sure your network connection is working and try again.";

        /// <summary>
        /// Labels for the browser controls. These are compile-time constants, so changing them
        /// requires rebuilding the assemblies that use them.
        /// </summary>
        public const string Close = "Close";
        public const string Retry = "Retry";
        public const string Refresh = "Refresh";
        public const string Forward = "Forward";
        public const string BackToNorwayLights = "Back to NorwayLights";
        public const string OpenInBrowser = "Open in browser";
    }
}
