// A stand-in for NAV's Online Számla 3.0 API (invoiceService/v3), for runs and tests on this machine only.
// It is not NAV's server: it keeps its state in memory while it runs, knows the technical users and taxpayers
// of navstub.json, checks what NAV checks on every request and answers as NAV does (see NavStub.cs).
// Start: dotnet run --project stubs/NavOnlineSzamlaStub -- http://127.0.0.1:8765/invoiceService/v3/ [data file]
using System;
using System.IO;
using System.Threading;

namespace NavOnlineSzamlaStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/invoiceService/v3/";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "navstub.json");

            using var stub = new NavStub(url, StubData.Load(dataFile));
            stub.Start();
            Console.WriteLine($"NAV Online Számla stand-in listening on {url} (data: {dataFile}); Ctrl+C stops it.");

            using var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (_, _) => done.Set();
            done.Wait();
            return 0;
        }
    }
}
