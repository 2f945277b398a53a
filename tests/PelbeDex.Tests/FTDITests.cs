/*
 * Tests FTDI_Serial against PtyPair pseudo-terminals. Each test points the FTDI_ environment
 * variable for its serial number at the pair's ProgramEnd, then drives the OtherEnd with a
 * System.IO.Ports.SerialPort. The tests check the line settings that stty reports on the device,
 * bytes in both directions, and the receive handler. They also check that a port found only after
 * construction opens on the next write, and that two instances never share a receive handler.
 * Every FTDI_Serial is closed in a finally block that runs before the using blocks dispose the
 * ptys.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using SerialCommunications;
using Xunit;

namespace PelbeDex.Tests
{
    public class FTDITests
    {
        [Fact]
        public void FTDI_Serial_SendsAndReceivesOnThePortItsSerialNumberNames()
        {
            using (var pair = new PtyPair())
            using (var other = new SerialPort(pair.OtherEnd))
            {
                // Set before construction. The second test sets its variable only afterwards.
                Environment.SetEnvironmentVariable("FTDI_TEST0001", pair.ProgramEnd);
                other.ReadTimeout = 2000;
                other.Open();
                var ftdi = new FTDI_Serial("TEST0001");
                var received = new ManualResetEvent(false);
                try
                {
                    ftdi.baud(19200);
                    // odd, not even: a pty keeps PARODD but refuses PARENB alone
                    ftdi.format(8, StopBits.Two, Parity.Odd);
                    // stty reads the settings actually applied to the program end, so the check
                    // does not rely on the object's own record of baud, parity and stop bits.
                    string stty = Run("stty", "-a -F " + pair.ProgramEnd);
                    Assert.Contains("speed 19200 baud", stty);
                    // The anchor keeps "-parodd", which stty prints when the flag is off, from
                    // passing.
                    Assert.Matches(@"(^|\s)parodd", stty);
                    Assert.Matches(@"(^|\s)cstopb", stty);

                    ftdi.putc(0x41);
                    Assert.Equal(0x41, other.ReadByte());

                    // The handler only signals the event. The byte is read back on the test thread
                    // with getc.
                    ftdi.attach(delegate { received.Set(); });
                    other.Write(new byte[] { 0x42 }, 0, 1);
                    Assert.True(received.WaitOne(2000), "no receive event");
                    Assert.Equal((byte?)0x42, ftdi.getc());
                    // Once the single byte has been taken, getc returns null.
                    Assert.Null(ftdi.getc());
                }
                finally
                {
                    ftdi.Close();
                }
            }
        }

        [Fact]
        public void FTDI_Serial_AReaderThatWasNotThereAtFirst_IsOpenedOnTheNextWrite()
        {
            using (var pair = new PtyPair())
            using (var other = new SerialPort(pair.OtherEnd))
            {
                // Cleared first, so a value left by an earlier run cannot let the constructor find
                // the port.
                Environment.SetEnvironmentVariable("FTDI_TEST0002", null);
                var ftdi = new FTDI_Serial("TEST0002");
                Environment.SetEnvironmentVariable("FTDI_TEST0002", pair.ProgramEnd);
                other.ReadTimeout = 2000;
                other.Open();
                try
                {
                    // The serial number named no port when the object was built, so nothing is
                    // open yet.
                    Assert.False(ftdi.IsOpen());
                    // putc returns the byte it wrote, here after opening the port that is now
                    // named.
                    Assert.Equal(0x43, ftdi.putc(0x43));
                    Assert.Equal(0x43, other.ReadByte());
                }
                finally
                {
                    ftdi.Close();
                }
            }
        }

        [Fact]
        public void FTDI_Serial_TwoReaders_EachWakesOnlyItsOwnHandler()
        {
            using (var pairA = new PtyPair())
            using (var pairB = new PtyPair())
            using (var otherA = new SerialPort(pairA.OtherEnd))
            {
                Environment.SetEnvironmentVariable("FTDI_TEST000A", pairA.ProgramEnd);
                Environment.SetEnvironmentVariable("FTDI_TEST000B", pairB.ProgramEnd);
                otherA.Open();
                var a = new FTDI_Serial("TEST000A");
                var b = new FTDI_Serial("TEST000B");
                // AutoResetEvent clears itself on each successful wait, so each of the five bytes
                // must signal A afresh.
                var wokenA = new AutoResetEvent(false);
                int wokenB = 0;
                try
                {
                    a.attach(delegate { wokenA.Set(); });
                    // Counted with Interlocked, because a call would come from outside the test
                    // thread.
                    b.attach(delegate { Interlocked.Increment(ref wokenB); });
                    // each byte to A wakes A's handler, never B's (either one, were the handle shared)
                    for (int i = 0; i < 5; i++)
                    {
                        otherA.Write(new byte[] { (byte)i }, 0, 1);
                        Assert.True(wokenA.WaitOne(2000), "A not woken for byte " + i);
                    }
                    // Only pairA's other end is opened and written. Any count here means A's data
                    // reached B's handler.
                    Assert.Equal(0, wokenB);
                }
                finally
                {
                    a.Close();
                    b.Close();
                }
            }
        }

        /// <summary>
        /// Returns a program's standard output. Reading it to the end before WaitForExit keeps a
        /// full pipe from stalling the child process.
        /// </summary>
        private static string Run(string file, string args)
        {
            var info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
