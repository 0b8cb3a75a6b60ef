/*
 * Loads settings from a required navonline.json overridden by command-line arguments and validates
 * them, then runs one blocking send-and-receive pass through Bejelentes over an ODBCClient. The
 * exit code is 0 on success, 1 on invalid settings, or otherwise the exception's HResult.
 */
using Microsoft.Extensions.Configuration;
using NAV.Online.Szamla.CLI.Clients;
using NLog;
using System;

namespace NAV.Online.Szamla.CLI
{
    static class Program
    {
        static readonly NLog.Logger Logger = LogManager.GetLogger("nav-online");

        public static int Main(string[] args)
        {
            try
            {
                // A missing navonline.json makes Build throw; command-line keys, added after it,
                // override JSON values.
                var cb = new ConfigurationBuilder()
                    .AddJsonFile("navonline.json", false, false) // mindenképp szükség van a configra
                    .AddCommandLine(args); // ez opcionális, a navonline.json értékeit felülbírálja
                var config = cb.Build();

                if (config == null)
                    throw new ArgumentNullException(nameof(config));

                Nav.Online.Szamla.v3.Settings = config.Get<Settings>();

                var hibak = Nav.Online.Szamla.v3.Settings.Ellenorzes();
                foreach (var hiba in hibak)
                    Logger.Error(hiba);
                if (hibak.Length > 0)
                    return 1;

                var client = new Bejelentes(new ODBCClient(config));

                // GetResult blocks and rethrows the original exception, not an AggregateException.
                client.SendAndReceiveAsync().GetAwaiter().GetResult();

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return ex.HResult;
            }
            finally
            {
                // Runs on every exit path, including the early return of 1, so buffered log
                // entries are written.
                Logger.Factory.Flush();
            }
        }
    }
}
