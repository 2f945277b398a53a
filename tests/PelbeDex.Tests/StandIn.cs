using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace PelbeDex.Tests
{
    // Test helpers: the repo root, a pty pair (socat) and the stand-in sensor (stubs/sensor.py).
    public static class Repo
    {
        /// <summary>
        /// Root is computed once, when the type is initialized, so a missing stubs folder surfaces
        /// as a TypeInitializationException on the first use of Repo.
        /// </summary>
        public static string Root = FindRoot();

        public static string Path(string relative)
        {
            return System.IO.Path.Combine(Root, relative);
        }

        private static string FindRoot()
        {
            // CodeBase, not Location: xunit may run a shadow copy
            string dir = System.IO.Path.GetDirectoryName(new Uri(typeof(Repo).Assembly.CodeBase).LocalPath);
            // Walks up through the parent folders. GetDirectoryName returns null above the
            // filesystem root, and that ends the search.
            while (dir != null && !Directory.Exists(System.IO.Path.Combine(dir, "stubs")))
                dir = System.IO.Path.GetDirectoryName(dir);
            if (dir == null)
                throw new InvalidOperationException("no folder holding stubs/ above the test assembly");
            return dir;
        }
    }

    // Two linked ptys: the program opens ProgramEnd with SerialPort, a stand-in uses OtherEnd.
    public class PtyPair : IDisposable
    {
        private static int _count;
        private Process _socat;
        public string ProgramEnd;
        public string OtherEnd;

        public PtyPair()
        {
            string preload = Environment.GetEnvironmentVariable("LD_PRELOAD");
            if (preload == null || !preload.Contains("ptyioctl"))
                throw new InvalidOperationException("SerialPort cannot open a pty without stubs/ptyioctl.so: run the tests with LD_PRELOAD=$PWD/stubs/ptyioctl.so");
            // The process id plus a per-process counter keep link names distinct across pairs and
            // concurrent runs, e.g. "/tmp/pelbedex-4321-2" gives ProgramEnd
            // "/tmp/pelbedex-4321-2-a".
            string name = "/tmp/pelbedex-" + Process.GetCurrentProcess().Id + "-" + Interlocked.Increment(ref _count);
            ProgramEnd = name + "-a";
            OtherEnd = name + "-b";
            _socat = StandIn.Start("socat", "pty,raw,echo=0,link=" + ProgramEnd + " pty,raw,echo=0,link=" + OtherEnd, null);
            // Polls up to 500 times at 10 ms each, about five seconds, for socat to create both
            // links.
            for (int i = 0; i < 500 && !(File.Exists(ProgramEnd) && File.Exists(OtherEnd)); i++)
                Thread.Sleep(10);
            if (!File.Exists(ProgramEnd) || !File.Exists(OtherEnd))
            {
                // Cleans up before throwing because the caller never receives an object it could
                // dispose.
                Dispose();
                throw new InvalidOperationException("socat did not make the pty pair " + name);
            }
        }

        public void Dispose()
        {
            StandIn.Stop(ref _socat);
            File.Delete(ProgramEnd);
            File.Delete(OtherEnd);
        }
    }

    // stubs/sensor.py answering as slave `address` on the other end of a pty pair; open Port.
    public class StandInSensor : IDisposable
    {
        private PtyPair _pair;
        private Process _sensor;
        private List<string> _lines = new List<string>();
        public string Port;

        // The stand-in's output so far, one line a request, e.g. "address 1 fn 10 reg 48 count 4 -> wrote [...]"
        public string[] Lines
        {
            get { lock (_lines) return _lines.ToArray(); }
        }

        public StandInSensor(byte address = 1, string registers = null)
        {
            string script = Repo.Path("stubs/sensor.py");
            registers = registers ?? Repo.Path("stubs/sensor.regs");
            var up = new ManualResetEvent(false);
            string error = "";
            _pair = new PtyPair();
            Port = _pair.ProgramEnd;
            _sensor = StandIn.Start("python3", "\"" + script + "\" --port " + _pair.OtherEnd + " --address " + address + " --registers \"" + registers + "\"",
                l =>
                {
                    lock (_lines) _lines.Add(l);
                    // Any other line overwrites error, so a failed start reports the last such
                    // line printed.
                    if (l.StartsWith("sensor on")) up.Set(); else error = l;
                });
            // Waits up to 1000 slices of 10 ms, about ten seconds, and stops early if python
            // exits. The final WaitOne(0) decides the outcome, so a start line read just before
            // exit still counts.
            for (int i = 0; i < 1000 && !_sensor.HasExited; i++)
                if (up.WaitOne(10))
                    break;
            if (!up.WaitOne(0))
            {
                // Kills python if it is still running and tears down the pty pair.
                Dispose();
                throw new InvalidOperationException("stubs/sensor.py did not start: " + error);
            }
        }

        // The sensor stops answering; the pty pair stays.
        public void Stop()
        {
            StandIn.Stop(ref _sensor);
        }

        public void Dispose()
        {
            Stop();
            _pair.Dispose();
        }
    }

    internal static class StandIn
    {
        // Starts a process; its output is drained (so it never blocks), each line to `line`. Own threads
        // read it: Mono's BeginOutputReadLine holds thread-pool threads, which the program's polls need.
        public static Process Start(string file, string args, Action<string> line)
        {
            var p = new Process();
            p.StartInfo = new ProcessStartInfo(file, args);
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.Start();
            foreach (StreamReader reader in new[] { p.StandardOutput, p.StandardError })
            {
                StreamReader r = reader;
                Thread t = new Thread(() =>
                {
                    string l;
                    while ((l = r.ReadLine()) != null)
                        if (line != null)
                            line(l);
                });
                t.IsBackground = true;
                t.Start();
            }
            return p;
        }

        public static void Stop(ref Process p)
        {
            // Stop nulls the caller's reference, so a second call, e.g. Dispose after Stop,
            // returns here.
            if (p == null)
                return;
            // InvalidOperationException is swallowed, for example when the process exits between
            // the HasExited check and Kill.
            try
            {
                if (!p.HasExited)
                    p.Kill();
                p.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            p.Dispose();
            p = null;
        }
    }
}
