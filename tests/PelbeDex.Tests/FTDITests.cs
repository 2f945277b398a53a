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
                    string stty = Run("stty", "-a -F " + pair.ProgramEnd);
                    Assert.Contains("speed 19200 baud", stty);
                    Assert.Matches(@"(^|\s)parodd", stty);
                    Assert.Matches(@"(^|\s)cstopb", stty);

                    ftdi.putc(0x41);
                    Assert.Equal(0x41, other.ReadByte());

                    ftdi.attach(delegate { received.Set(); });
                    other.Write(new byte[] { 0x42 }, 0, 1);
                    Assert.True(received.WaitOne(2000), "no receive event");
                    Assert.Equal((byte?)0x42, ftdi.getc());
                    Assert.Null(ftdi.getc());
                }
                finally
                {
                    ftdi.Close();
                }
            }
        }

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
