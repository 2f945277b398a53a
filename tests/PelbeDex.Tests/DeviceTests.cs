/*
 * Tests the Pelbemex device classes against StandInSensor. Each test builds a queue and a model,
 * drives the queue with Run until a condition holds, then checks typed values from Get and write
 * status from Command. They cover values before and after polling, tags a model lacks, an absent
 * slave, writes read back by a second device, and a write the sensor refuses.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    public class DeviceTests
    {
        private static Modbus Open(string port)
        {
            return new Modbus(port, 9600, Parity.None, StopBits.One, 8, false, false);
        }

        // Runs the queue as SensorList's worker does until the condition holds or 5 s have passed.
        private static bool Run(InterfaceRequestList list, Func<bool> until, int ms = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Returns the last check after the loop, so a condition met right at the deadline
            // still counts; ms caps the time, 5 s by default.
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                list.Process();
                Thread.Sleep(5);
            }
            return until();
        }

        private static bool Pending(GenericModbusDevice device)
        {
            // WritePending and WriteError are read through Command, which returns object, hence
            // the casts.
            return (bool)device.Command("WritePending", new object[0]);
        }

        private static bool Error(GenericModbusDevice device)
        {
            return (bool)device.Command("WriteError", new object[0]);
        }

        [Fact]
        public void ReadsPolledValuesTypedAndRejectsWhatTheModelDoesNotHold()
        {
            using (StandInSensor sensor = new StandInSensor())
            {
                Modbus port = Open(sensor.Port);
                try
                {
                    InterfaceRequestList list = new InterfaceRequestList(port);
                    PelbemexPyroMini device = new PelbemexPyroMini(1, list);

                    // Before any poll has answered, known tags give null, so unboxing T_Low to
                    // float throws NullReferenceException. Unknown tags and registers this model
                    // lacks throw ArgumentException.
                    Assert.False(device.DataValid());
                    Assert.Null(device.Get("Temperature"));
                    Assert.Null(device.Get("SenType"));
                    Assert.Throws<NullReferenceException>(() => (float)device.Get("T_Low"));
                    Assert.Throws<ArgumentException>(() => device.Get("NoSuchTag"));
                    Assert.Throws<ArgumentException>(() => device.Get("DACB_Lo"));        // channel A only
                    Assert.Throws<ArgumentException>(() => device.Get("OutBLo"));
                    Assert.Throws<ArgumentException>(() => device.Command("NoSuchCommand"));
                    // WriteDCC2 and GetFibreLengths are refused on a PyroMini, whose registers
                    // cover only channel A and no fibre length.
                    Assert.Throws<ArgumentException>(() => device.Command("WriteDCC2", 0.1f, 0.9f));
                    Assert.Throws<ArgumentException>(() => device.Command("GetFibreLengths", null));

                    Assert.True(Run(list, device.DataValid));
                    Assert.Equal(23.5f, (float)device.Get("Temperature"));
                    Assert.Equal(PelbemexModbusDevice.mode_t.Normal, (PelbemexModbusDevice.mode_t)device.Get("OutputMode"));

                    // Identity and range values may still be null when DataValid turns true, so
                    // the test waits for them separately.
                    Assert.True(Run(list, () => device.Get("SerialNo") != null && device.Get("RangeMax") != null));
                    Assert.Equal((ushort)17, (ushort)device.Get("SenType"));
                    Assert.Equal(123456u, (uint)device.Get("SerialNo"));
                    Assert.Equal(-40f, (float)device.Get("RangeMin"));
                    Assert.Equal(2000f, (float)device.Get("RangeMax"));
                    Assert.Equal(0.2f, (float)device.Get("DACA_Lo"));
                    Assert.Equal("mA", (string)device.Get("OutAUnits"));
                    // The calibration header lists channel A only, matching this model's
                    // registers, and the record gives the values in the same order.
                    Assert.Equal("SerialNo,SenType,DACA_Lo,DACA_Hi,kO,kA", (string)device.Command("GetCalHeader"));
                    Assert.Equal("123456,17,0.2,0.9,1.2,1.2", (string)device.Command("GetCalRecord"));
                }
                finally
                {
                    port.Disconnect();
                }
            }
        }

        [Fact]
        public void DataValidStaysFalseWithoutAnAnswer()
        {
            using (StandInSensor sensor = new StandInSensor(1))
            {
                Modbus port = Open(sensor.Port);
                try
                {
                    InterfaceRequestList list = new InterfaceRequestList(port);
                    // Address 2 has no sensor, so every poll times out and DataValid never turns
                    // true within the 1.5 s given.
                    PelbemexPyroBus device = new PelbemexPyroBus(2, list);   // nobody at address 2
                    Assert.False(Run(list, device.DataValid, 1500));
                    Assert.Null(device.Get("Temperature"));
                }
                finally
                {
                    port.Disconnect();
                }
            }
        }

        [Fact]
        public void WriteIsPendingUntilAnsweredThenReadBack()
        {
            using (StandInSensor sensor = new StandInSensor())
            {
                Modbus port = Open(sensor.Port);
                try
                {
                    InterfaceRequestList list = new InterfaceRequestList(port);
                    PelbemexCI5344_Digi device = new PelbemexCI5344_Digi(1, list);
                    Assert.True(Run(list, device.DataValid));

                    // Four writes are queued at once; Pending is true before any is answered.
                    device.Command("WriteTemperatureRange", new object[] { 100f, 900f });
                    device.Command("WriteSerialNo_FOV", new object[] { (byte)18, (byte)2, 654321u });
                    device.Command("WriteDCC3", 0.25f, 0.85f);
                    device.Command("WriteMode", PelbemexModbusDevice.mode_t.Cal_20mA);
                    Assert.True(Pending(device));
                    // Once all writes are answered, each new value reads back through Get,
                    // including channel C's DAC, which only this model holds.
                    Assert.True(Run(list, () => !Pending(device)));
                    Assert.False(Error(device));
                    Assert.Equal(900f, (float)device.Get("T_High"));
                    Assert.Equal(654321u, (uint)device.Get("SerialNo"));
                    Assert.Equal((ushort)2, (ushort)device.Get("SenFOV"));
                    Assert.Equal(0.85f, (float)device.Get("DACC_Hi"));
                    Assert.Equal(PelbemexModbusDevice.mode_t.Cal_20mA, (PelbemexModbusDevice.mode_t)device.Get("OutputMode"));

                    // a second device on the port sees the sensor's new values in its own polls
                    PelbemexPyroUSB fresh = new PelbemexPyroUSB(1, list);
                    Assert.True(Run(list, () => fresh.Get("SerialNo") != null && fresh.Get("T_High") != null));
                    Assert.Equal(900f, (float)fresh.Get("T_High"));
                    Assert.Equal(654321u, (uint)fresh.Get("SerialNo"));
                    // SenType 18 is the first byte given to WriteSerialNo_FOV.
                    Assert.Equal((ushort)18, (ushort)fresh.Get("SenType"));
                    Assert.Equal(PelbemexModbusDevice.mode_t.Cal_20mA, (PelbemexModbusDevice.mode_t)fresh.Get("OutputMode"));
                }
                finally
                {
                    port.Disconnect();
                }
            }
        }

        [Fact]
        public void RefusedWriteSetsWriteErrorUntilTheNextWrite()
        {
            // a sensor whose registers stop before the DAC registers answers their write with an exception
            string registers = Path.GetTempFileName();
            // Copies the default register file up to the first line starting with "48 ", dropping
            // that register and every line after it.
            File.WriteAllLines(registers, File.ReadAllLines(Repo.Path("stubs/sensor.regs"))
                .TakeWhile(line => !line.StartsWith("48 ")));
            try
            {
                using (StandInSensor sensor = new StandInSensor(1, registers))
                {
                    Modbus port = Open(sensor.Port);
                    try
                    {
                        InterfaceRequestList list = new InterfaceRequestList(port);
                        PelbemexPyroMini device = new PelbemexPyroMini(1, list);
                        Assert.True(Run(list, device.DataValid));

                        device.Command("WriteDCC", 0.1f, 0.8f);
                        Assert.True(Run(list, () => !Pending(device)));
                        Assert.True(Error(device));
                        // The sensor lacks this register, so no read of it succeeded and Get still
                        // gives null.
                        Assert.Null(device.Get("DACA_Lo"));

                        device.Command("WriteMode", PelbemexModbusDevice.mode_t.Normal);
                        // Queuing a new write clears WriteError at once, before that write is
                        // answered.
                        Assert.False(Error(device));
                        Assert.True(Run(list, () => !Pending(device)));
                        // The mode write succeeds, so the error stays clear.
                        Assert.False(Error(device));
                    }
                    finally
                    {
                        port.Disconnect();
                    }
                }
            }
            finally
            {
                File.Delete(registers);
            }
        }
    }
}
