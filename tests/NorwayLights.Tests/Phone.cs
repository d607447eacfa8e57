/*
 * Test fixture that starts the app once per run and controls the network it sees. Static
 * initialisation starts a local listener that answers any HTTP request with an empty 200, routes
 * every HttpClient through it as a proxy, and then starts the app. Ready puts that proxy back in
 * force; tests switch to Closed to make each request fail. Capture swaps Console.Out to collect
 * what the stubs print. Tests must not run in parallel, since the proxy, console and app are
 * shared.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorwayLights.Tests
{
    /// <summary>
    /// The app as stubs/PhoneHost starts it, once for the test run, with pages served by a listener on
    /// 127.0.0.1 that answers every request through it as a proxy; Closed is a loopback port that refuses.
    /// </summary>
    internal static class Phone
    {
        /// <summary>
        /// Field initialisers run before the static constructor body, so the listener is up before
        /// Program.Start.
        /// </summary>
        internal static readonly WebProxy Pages = new WebProxy("http://127.0.0.1:" + Serve());
        internal static readonly WebProxy Closed;

        static Phone()
        {
            // Port 0 lets the system pick a free port; stopping at once leaves nothing listening
            // there, so connections to it are refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Closed = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            HttpClient.DefaultProxy = Pages;
            PhoneHost.Program.Start();
        }

        internal static void Ready()
        {
            HttpClient.DefaultProxy = Pages;
        }

        internal static string Capture(Action action)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so a failing action does not leave the console redirected
                // for later tests.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static int Serve()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        var request = new StreamReader(stream);
                        // Reads the request headers up to the blank line and ignores the rest; any
                        // host, path or method gets the same empty 200.
                        while (!string.IsNullOrEmpty(request.ReadLine()))
                        {
                        }
                        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                    }
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }
}
