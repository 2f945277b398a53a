/*
 * Maps each D2XX call the program uses onto System.IO.Ports.SerialPort and returns FT_STATUS codes
 * instead of throwing. Every public call except the open, Close and GetDeviceType first checks
 * IsOpen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace FTD2XX_NET
{
    /// <summary>
    /// Stand-in for FTDI's managed D2XX driver wrapper (FTD2XX_NET.dll), which no package
    /// registry serves. It holds only the members FTDI_Serial calls. The device with serial number
    /// N is the serial port named by the environment variable FTDI_N (e.g. a pty end); its EEPROM
    /// is an image kept in memory per serial number.
    /// </summary>
    public class FTDI
    {
        #region Constants
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_IO_ERROR = 4
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_UNKNOWN = 3,
            FT_DEVICE_232R = 5,
            FT_DEVICE_X_SERIES = 9
        }

        public class FT_STOP_BITS
        {
            public const byte FT_STOP_BITS_1 = 0;
            public const byte FT_STOP_BITS_2 = 2;
        }

        // same numbers as System.IO.Ports.Parity
        public class FT_PARITY
        {
            public const byte FT_PARITY_NONE = 0;
            public const byte FT_PARITY_ODD = 1;
            public const byte FT_PARITY_EVEN = 2;
        }

        public class FT_PURGE
        {
            public const uint FT_PURGE_RX = 1;
            public const uint FT_PURGE_TX = 2;
        }

        public class FT_EVENTS
        {
            public const uint FT_EVENT_RXCHAR = 1;
        }
        #endregion

        #region EEPROM structures
        public class FT_EEPROM_STRUCTURE
        {
            public string Manufacturer = "";
            public string ManufacturerID = "";
            public string Description = "";
            public string SerialNumber = "";
            public bool SerNumEnable;
        }

        public class FT232R_EEPROM_STRUCTURE : FT_EEPROM_STRUCTURE
        {
        }

        public class FT_XSERIES_EEPROM_STRUCTURE : FT_EEPROM_STRUCTURE
        {
        }
        #endregion

        private static Dictionary<string, FT_EEPROM_STRUCTURE> _eeproms = new Dictionary<string, FT_EEPROM_STRUCTURE>();

        private SerialPort _port;
        private string _serialNumber;
        private EventWaitHandle _rxEvent;
        private Thread _poller;

        public bool IsOpen
        {
            get { return _port != null && _port.IsOpen; }
        }

        #region Open and close
        /// <summary>
        /// The real driver finds the device on USB by its serial number; here a missing or empty
        /// FTDI_ variable for that number gives FT_DEVICE_NOT_FOUND.
        /// </summary>
        public FT_STATUS OpenBySerialNumber(string serialNumber)
        {
            string name = Environment.GetEnvironmentVariable("FTDI_" + serialNumber);
            if (String.IsNullOrEmpty(name))
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            try
            {
                _port = new SerialPort(name);
                _port.ReadTimeout = 500;
                _port.Open();
            }
            catch (IOException)
            {
                _port = null;
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            _serialNumber = serialNumber;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (IsOpen)
                _port.Close();
            return FT_STATUS.FT_OK;
        }
        #endregion

        #region Settings
        public FT_STATUS SetBaudRate(uint baudRate)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                _port.BaudRate = (int)baudRate;
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            // a pty refuses what it cannot hold (even parity, 7 bits): the port keeps its setting
            try
            {
                _port.DataBits = dataBits;
                _port.StopBits = stopBits == FT_STOP_BITS.FT_STOP_BITS_1 ? StopBits.One : StopBits.Two;
                _port.Parity = (Parity)parity;
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sets the handle when characters arrive: a background thread polls, as Mono's
        /// SerialPort never raises DataReceived.
        /// </summary>
        public FT_STATUS SetEventNotification(uint eventMask, EventWaitHandle eventHandle)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            // The real driver signals the handle itself. Here PollReceived sets it when
            // BytesToRead grows, checking every 10 ms, so an arrival is seen up to about 10 ms
            // late.
            _rxEvent = (eventMask & FT_EVENTS.FT_EVENT_RXCHAR) != 0 ? eventHandle : null;
            if (_poller == null || !_poller.IsAlive)
            {
                _poller = new Thread(PollReceived);
                _poller.IsBackground = true;
                _poller.Start();
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceType(ref FT_DEVICE deviceType)
        {
            // Always reports FT232R whatever is attached, unlike the real driver, which reads the
            // chip type.
            deviceType = FT_DEVICE.FT_DEVICE_232R;
            return FT_STATUS.FT_OK;
        }
        #endregion

        #region Data
        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            rxQueue = (uint)_port.BytesToRead;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint purgeMask)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            if ((purgeMask & FT_PURGE.FT_PURGE_RX) != 0)
                _port.DiscardInBuffer();
            if ((purgeMask & FT_PURGE.FT_PURGE_TX) != 0)
                _port.DiscardOutBuffer();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                _port.Write(dataBuffer, 0, numBytesToWrite);
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Waits for the bytes asked for; on the read timeout returns FT_OK with fewer.
        /// </summary>
        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                while (numBytesRead < numBytesToRead)
                    numBytesRead += (uint)_port.Read(dataBuffer, (int)numBytesRead, (int)(numBytesToRead - numBytesRead));
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
            return FT_STATUS.FT_OK;
        }

        private void PollReceived()
        {
            int last = 0;
            try
            {
                while (IsOpen)
                {
                    int count = _port.BytesToRead;
                    if (count > last && _rxEvent != null)
                        _rxEvent.Set();
                    last = count;
                    Thread.Sleep(10);
                }
            }
            catch (InvalidOperationException)
            {
                // closed meanwhile
            }
            catch (IOException)
            {
            }
        }
        #endregion

        #region EEPROM
        public FT_STATUS ReadFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r)
        {
            return ReadEEPROM(ee232r);
        }

        public FT_STATUS WriteFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r)
        {
            return WriteEEPROM(ee232r);
        }

        public FT_STATUS ReadXSeriesEEPROM(FT_XSERIES_EEPROM_STRUCTURE eeX)
        {
            return ReadEEPROM(eeX);
        }

        public FT_STATUS WriteXSeriesEEPROM(FT_XSERIES_EEPROM_STRUCTURE eeX)
        {
            return WriteEEPROM(eeX);
        }

        /// <summary>
        /// The real calls read and program the chip's EEPROM. Here the image lives in a static
        /// dictionary for the life of the process, and a device never written reads back blank
        /// strings with only its serial number set.
        /// </summary>
        private FT_STATUS ReadEEPROM(FT_EEPROM_STRUCTURE to)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            FT_EEPROM_STRUCTURE from;
            lock (_eeproms)
            {
                if (!_eeproms.TryGetValue(_serialNumber, out from))
                {
                    from = new FT_EEPROM_STRUCTURE();
                    from.SerialNumber = _serialNumber;
                    from.SerNumEnable = true;
                }
                Copy(from, to);
            }
            return FT_STATUS.FT_OK;
        }

        private FT_STATUS WriteEEPROM(FT_EEPROM_STRUCTURE from)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            FT_EEPROM_STRUCTURE to = new FT_EEPROM_STRUCTURE();
            Copy(from, to);
            lock (_eeproms)
                _eeproms[_serialNumber] = to;
            return FT_STATUS.FT_OK;
        }

        private static void Copy(FT_EEPROM_STRUCTURE from, FT_EEPROM_STRUCTURE to)
        {
            to.Manufacturer = from.Manufacturer;
            to.ManufacturerID = from.ManufacturerID;
            to.Description = from.Description;
            to.SerialNumber = from.SerialNumber;
            to.SerNumEnable = from.SerNumEnable;
        }
        #endregion
    }
}
