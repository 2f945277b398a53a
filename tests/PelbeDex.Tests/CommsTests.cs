/*
 * Exercises Modbus and InterfaceRequestList end to end over pseudo-terminals. A test thread plays
 * the slave on one end, checks the exact request bytes it got and answers with frames built by
 * Frame, while Run drives the queue the way the program's worker does. The cases cover a
 * register-file sensor, each reply status, the ordering of queued requests and a port that never
 * opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    public class CommsTests
    {
        /// <summary>
        /// A fixed 9600 8N1 link; echo tells Modbus to expect its own request back before the
        /// reply.
        /// </summary>
        private static Modbus Open(string port, bool echo = false)
        {
            return new Modbus(port, 9600, Parity.None, StopBits.One, 8, false, echo);
        }

        // Runs the queue as SensorList's worker does until every request has finished.
        private static void Run(InterfaceRequestList list, params InterfaceRequest[] requests)
        {
            foreach (InterfaceRequest request in requests)
                list.Add(request);
            // Runs at most 500 rounds of 10 ms, about 5 s; a request still at R_MB_INIT after that
            // is left for the assertions to catch.
            for (int i = 0; i < 500 && requests.Any(r => r.result == Interface_Returns.R_MB_INIT); i++)
            {
                list.Process();
                Thread.Sleep(10);
            }
        }

        private static InterfaceRequest Read(byte address, ushort register, ushort count, InterfaceRequestDone done = null)
        {
            return new InterfaceRequest(address, Interface_Commands.MB_RD, register, count, null, done);
        }

        // "01 03 .." to bytes, with the CRC-16/MODBUS appended (low byte first) when crc is set.
        private static byte[] Frame(string hex, bool crc = true)
        {
            List<byte> frame = hex.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToList();
            if (crc && frame.Count > 0)
            {
                // Reflected CRC-16 with polynomial 0xA001 and start value 0xFFFF. An empty hex
                // string gives an empty frame with no CRC, which the timeout case relies on.
                int c = 0xFFFF;
                foreach (byte b in frame)
                {
                    c ^= b;
                    for (int i = 0; i < 8; i++)
                        c = (c & 1) != 0 ? (c >> 1) ^ 0xA001 : c >> 1;
                }
                frame.Add((byte)c);
                frame.Add((byte)(c >> 8));
            }
            return frame.ToArray();
        }

        private static string Hex(byte[] data)
        {
            return string.Join(" ", data.Select(b => b.ToString("X2")));
        }

        // A slave of the test's own: takes in n bytes from port within 3 s (polling, as Mono's
        // SerialPort raises no DataReceived).
        private static byte[] Take(SerialPort port, int n)
        {
            byte[] data = new byte[n];
            int got = 0;
            // Makes 300 polls of 10 ms; when time runs out it returns only the bytes it got,
            // possibly none, rather than throwing.
            for (int i = 0; i < 300 && got < n; i++)
            {
                if (port.BytesToRead > 0)
                    got += port.Read(data, got, Math.Min(n - got, port.BytesToRead));
                else
                    Thread.Sleep(10);
            }
            return data.Take(got).ToArray();
        }

        private static Thread Slave(string path, Action<SerialPort> run)
        {
            SerialPort port = new SerialPort(path);
            // Opened on the calling thread so the slave end is ready before the master sends; the
            // finally block closes it once the slave body ends.
            port.Open();
            Thread thread = new Thread(() => { try { run(port); } finally { port.Close(); } });
            thread.Start();
            return thread;
        }

        [Fact]
        public void ReadsAndWritesTheStandInSensor()
        {
            string registers = Path.GetTempFileName();
            // Register 1 is given as the float 1.5 (0x3FC00000). The read shows it spread over
            // registers 1 and 2 as 0x3FC0 and 0, high word first. Register 9 starts at 0 so the
            // write to it shows.
            File.WriteAllText(registers, "0 1234\n1 f 1.5\n9 0\n");
            try
            {
                using (StandInSensor sensor = new StandInSensor(7, registers))
                {
                    Modbus modbus = Open(sensor.Port);
                    InterfaceRequest read = Read(7, 0, 3);
                    InterfaceRequest write = new InterfaceRequest(7, Interface_Commands.MB_WR, 9, 1, new ushort[] { 42 }, null);
                    InterfaceRequest multi = new InterfaceRequest(7, Interface_Commands.MB_MW, 4, 2, new ushort[] { 5, 6 }, null);
                    // Reads registers 4 to 9 to see the two multi-write values, the unlisted 6 to
                    // 8 as zero, and the 42 written to 9.
                    InterfaceRequest check = Read(7, 4, 6);
                    Run(new InterfaceRequestList(modbus), read, write, multi, check);
                    modbus.Disconnect();

                    Assert.All(new[] { read, write, multi, check }, r => Assert.Equal(Interface_Returns.R_MB_OK, r.result));
                    Assert.Equal(new ushort[] { 1234, 0x3FC0, 0 }, read.reply);
                    Assert.Equal(new ushort[] { 5, 6, 0, 0, 0, 42 }, check.reply);
                }
            }
            finally
            {
                File.Delete(registers);
            }
        }

        // Reply to "read 2 registers from 3 at slave 1" (CRC appended, spoiled when bad_crc);
        // with echo the link first echoes the request.
        [Theory]
        [InlineData("01 03 04 00 07 00 08", false, true, Interface_Returns.R_MB_OK)]
        [InlineData("01 03 04 00 07 00 08", true, false, Interface_Returns.R_MB_CRC)]
        [InlineData("", false, false, Interface_Returns.R_MB_TO)]
        [InlineData("02 03 04 00 07 00 08", false, false, Interface_Returns.R_MB_MM)]
        [InlineData("01 06 00 03 00 02", false, false, Interface_Returns.R_MB_MM)]
        [InlineData("01 03 02 00 07", false, false, Interface_Returns.R_MB_MM)]
        [InlineData("01 83 02", false, false, Interface_Returns.R_MB_EX)]
        public void EndsInTheReplysStatus(string reply, bool bad_crc, bool echo, Interface_Returns expected)
        {
            using (PtyPair pty = new PtyPair())
            {
                byte[] request = null;
                // An empty reply becomes an empty frame, so the slave answers nothing and the
                // master must time out.
                byte[] answer = Frame(reply);
                if (bad_crc)
                    answer[answer.Length - 1] ^= 0xFF;
                Thread slave = Slave(pty.OtherEnd, port =>
                {
                    // The master's request is 8 bytes here: address, function, two-byte start,
                    // two-byte count and CRC.
                    request = Take(port, 8);
                    if (echo)
                        port.Write(request, 0, request.Length);
                    port.Write(answer, 0, answer.Length);
                });
                Modbus modbus = Open(pty.ProgramEnd, echo);
                InterfaceRequest read = Read(1, 3, 2);
                Run(new InterfaceRequestList(modbus), read);
                modbus.Disconnect();
                slave.Join();

                // Every case must send a read of 2 registers from 3 at slave 1, whatever the
                // reply.
                Assert.Equal(Hex(Frame("01 03 00 03 00 02")), Hex(request));
                Assert.Equal(expected, read.result);
                // reply stays null on every failure status.
                Assert.Equal(expected == Interface_Returns.R_MB_OK ? new ushort[] { 7, 8 } : null, read.reply);
            }
        }

        [Fact]
        public void RunsQueuedRequestsOneAfterAnother()
        {
            using (PtyPair pty = new PtyPair())
            {
                int early = -1;
                byte[] second = null;
                Thread slave = Slave(pty.OtherEnd, port =>
                {
                    Take(port, 8);
                    // Holding the first reply for 200 ms gives a master that did not wait time to
                    // send the write, which BytesToRead would then show.
                    Thread.Sleep(200);
                    early = port.BytesToRead;       // the second request must wait for this reply
                    byte[] first_reply = Frame("01 03 02 00 2A");
                    port.Write(first_reply, 0, first_reply.Length);
                    second = Take(port, 8);
                    // A function 06 reply repeats the request, so echoing it back is a valid
                    // answer.
                    port.Write(second, 0, second.Length);
                });
                List<string> done = new List<string>();
                Modbus modbus = Open(pty.ProgramEnd);
                InterfaceRequest first = Read(1, 0, 1, r => done.Add("first " + r.result));
                InterfaceRequest write = new InterfaceRequest(1, Interface_Commands.MB_WR, 1, 1, new ushort[] { 3 }, r => done.Add("write " + r.result));
                Run(new InterfaceRequestList(modbus), first, write);
                modbus.Disconnect();
                slave.Join();

                Assert.Equal(0, early);
                Assert.Equal(new[] { "first R_MB_OK", "write R_MB_OK" }, done);
                Assert.Equal(new ushort[] { 42 }, first.reply);
                // Write single register 1 with value 3, sent only after the read finished.
                Assert.Equal(Hex(Frame("01 06 00 01 00 03")), Hex(second));
            }
        }

        [Fact]
        public void APortThatDoesNotOpenTimesOut()
        {
            // A path with no device behind it: the request ends in R_MB_TO and nothing throws.
            Modbus modbus = Open("/tmp/pelbedex-no-such-port");
            InterfaceRequest read = Read(1, 0, 1);
            Run(new InterfaceRequestList(modbus), read);
            modbus.Disconnect();
            Assert.Equal(Interface_Returns.R_MB_TO, read.result);

            // the Serial below says so, and sends nothing
            SerialCommunications.Serial serial = new SerialCommunications.Serial("/tmp/pelbedex-no-such-port");
            Assert.False(serial.IsOpen());
            serial.Close();
            // putc on the unopened port returns 0.
            Assert.Equal(0, serial.putc(0x41));
        }
    }
}
