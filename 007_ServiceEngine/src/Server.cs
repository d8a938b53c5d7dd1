using System;
using System.Configuration;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace ServiceEngine
{
    /// <summary>
    /// Starts the service engine as a console program: one pass of MyServer.start() after another,
    /// until the console closes, which marks the engine stopped and mails the alert.
    /// </summary>
    public class Server
    {
        /// <summary>Serial and socket read and write timeouts in ms (settings IRead, IWrite).</summary>
        public static int IRead = Convert.ToInt32(ConfigurationManager.AppSettings["IRead"]);
        public static int IWrite = Convert.ToInt32(ConfigurationManager.AppSettings["IWrite"]);
        /// <summary>Whether polled transactions are also written to .trn files (setting bisEnabledTrn).</summary>
        public static bool bisEnabledTrn = ConfigurationManager.AppSettings["bisEnabledTrn"] == "1";

        static void Main()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                WatchCloseSignals();
            }
            MyServer objServer = new MyServer();
            while (true)
            {
                objServer.start();
                Thread.Sleep(1000);
            }
        }

        // Off Windows the console's close comes as SIGINT, SIGTERM or SIGHUP, which raise no console
        // event under Mono: they run the same close handling, then end the program.
        static void WatchCloseSignals()
        {
            UnixSignal[] signals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGHUP) };
            new Thread(delegate ()
            {
                UnixSignal.WaitAny(signals);
                MyServer.OnControlEvent(MyServer.ConsoleEvent.CTRL_CLOSE_EVENT);
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
        }
    }
}
