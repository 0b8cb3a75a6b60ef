/*
 * Starts a NAV stub server on a free loopback port for tests. It loads its data from navstub.json
 * in the test output directory and replaces that file's processing delay with the value given. The
 * constructor builds the service URL and starts the stub, and Dispose disposes it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NavOnlineSzamlaStub;

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// A NAV helyettesítő elindítása egy szabad loopback porton, a navstub.json adataival
    /// </summary>
    sealed class StubServer : IDisposable
    {
        public StubServer(double processingSeconds)
        {
            // Binding to port 0 makes the operating system pick a free port. The listener is
            // stopped right away so that the stub can bind that same port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}/invoiceService/v3/";
            var data = StubData.Load(Path.Combine(AppContext.BaseDirectory, "navstub.json"));
            data.ProcessingSeconds = processingSeconds;
            Stub = new NavStub(Url, data);
            Stub.Start();
        }

        public string Url { get; }

        public NavStub Stub { get; }

        public void Dispose() => Stub.Dispose();
    }
}
