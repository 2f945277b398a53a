using System;
using System.IO.Ports;
using System.Threading;

namespace SerialCommunications
{
    /// <summary>
    /// Serial wrapper over an FTDI USB device opened by its serial number, with the same method
    /// names as Serial so the two can be used alike.
    /// </summary>
    public class FTDI_Serial
    {
        /// <summary>
        /// object to encapsulate a serial port
        /// </summary>
        protected FTD2XX_NET.FTDI myFtdiDevice;

        protected string SerialNo;

        /// <summary>
        /// attached receive handler
        /// </summary>
        protected EventHandler rx_irq;

        private bool _done;

        /// <summary>
        /// One receive event handle per instance, so a device wakes only its own listener.
        /// </summary>
        private EventWaitHandle rx = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// constructor for serial port
        /// </summary>
        /// <param name="com_port"></param>
        public FTDI_Serial(string com_port)
        {
            SerialNo = com_port;
            myFtdiDevice = new FTD2XX_NET.FTDI();
            // Up to five open attempts; if all fail, the device object stays closed and putc,
            // write, getc and read try to open it again.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    if (myFtdiDevice.OpenBySerialNumber(SerialNo) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        throw new Exception();
                }
                catch
                {
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// destructor for serial port
        /// </summary>
        ~FTDI_Serial()
        {
            if (myFtdiDevice != null && myFtdiDevice.IsOpen)
            {
                myFtdiDevice.Close();
            }
            // Wakes the listener thread so it sees the done flag and ends.
            StopListening(rx);
        }

        //Is the connection open?
        public bool IsOpen()
        {
            if (myFtdiDevice.IsOpen)
                return true;

            return false;
        }

        //As it says - please close
        public void Close()
        {
            if (IsOpen()) myFtdiDevice.Close();

            StopListening(rx);
        }

        /// <summary>
        /// attach rx irq handler
        /// </summary>
        /// <param name="handler">c# function to use as an interrupt handler</param>
        public void attach(EventHandler handler)
        {

            // A null handler stops the listener thread and detaches the receive callback.
            if (handler == null)
            {
                StopListening(rx);
                rx_irq = null;
                return;
            }

            try
            {
                // The driver sets this instance's handle whenever a character arrives, which wakes
                // PortListener.
                myFtdiDevice.SetEventNotification(FTD2XX_NET.FTDI.FT_EVENTS.FT_EVENT_RXCHAR, rx);
                // While a handler is attached its listener runs on; the new handler replaces it.
                if (rx_irq == null || _done)
                    StartListening(rx);
            }
            catch { return; }

            rx_irq = handler;
        }

        /// <summary>
        /// set the baud rate
        /// </summary>
        /// <param name="baud_rate"></param>
        public void baud(int baud_rate)
        {
             myFtdiDevice.SetBaudRate((uint) baud_rate);
        }

        /// <summary>
        /// set stop bits, data bits and parity
        /// see SerialPort for constants
        /// </summary>
        /// <param name="data_bits"></param>
        /// <param name="stop_bits"></param>
        /// <param name="parity"></param>
        public void format(int data_bits, StopBits stop_bits, Parity parity)
        {
            byte num_stop_bits;
            byte parity_mode;

            if (stop_bits == StopBits.One)
                num_stop_bits = FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_1;
            else
                num_stop_bits = FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_2;

            if (parity == Parity.Even)
                parity_mode = FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_EVEN;
            else if (parity == Parity.Odd)
                parity_mode = FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_ODD;
            else
                parity_mode = FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE;

            myFtdiDevice.SetDataCharacteristics((byte)data_bits, num_stop_bits, parity_mode);

        }

        /// <summary>
        /// is there data in the system rx buffer ready?
        /// </summary>
        /// <returns>0 if no data available, else non-zero</returns>
        public bool readable()
        {
            if (myFtdiDevice.IsOpen)
            {
                uint data_len = 0;
                myFtdiDevice.GetRxBytesAvailable(ref data_len);

                if (data_len > 0)
                    return true;

                return false;
            }

            return false;
        }

        /// <summary>
        /// purge the rx and tx buffers
        /// </summary>
        public void purge()
        {
            if (myFtdiDevice.IsOpen)
            {
                // Clears both the receive and transmit driver buffers.
                myFtdiDevice.Purge(FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_RX | FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_TX);
            }
        }

        /// <summary>
        /// send a byte to the serial port
        /// </summary>
        /// <param name="c">byte to send</param>
        /// <returns>the byte sent, or 0 when it could not be sent</returns>
        public byte putc(byte c)
        {
            byte[] data = new byte[1];
            data[0] = c;
            try
            {
                if (!myFtdiDevice.IsOpen)
                {
                    // Reopens the device by serial number if it was closed since construction.
                    if (myFtdiDevice.OpenBySerialNumber(SerialNo) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        throw new Exception();
                }
                uint num_bytes_written = 0;
                // Success needs both an OK status and exactly one byte written.
                if (myFtdiDevice.Write(data, 1, ref num_bytes_written) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK || num_bytes_written != 1)
                    throw new Exception();

                return c;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// write block to serial port
        /// </summary>
        /// <param name="data">buffer to write</param>
        /// <param name="datalength">number of bytes to write</param>
        public void write(byte[] data, int datalength)
        {
            try
            {
                if (!myFtdiDevice.IsOpen)
                {
                    if (myFtdiDevice.OpenBySerialNumber(SerialNo) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        throw new Exception();
                }
                uint num_bytes_written = 0;
                // Any short or failed write is swallowed, and the caller is not told.
                if (myFtdiDevice.Write(data, datalength, ref num_bytes_written) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK || num_bytes_written != datalength)
                    throw new Exception();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// get byte from serial port
        /// </summary>
        /// <returns>byte from serial port or null if failed</returns>
        public byte? getc()
        {
            byte[] data = new byte[1];
            // Returns null straight away when nothing is waiting, so the call never blocks for
            // data.
            if (readable())
            {
                try
                {
                    if (!myFtdiDevice.IsOpen)
                    {
                        if (myFtdiDevice.OpenBySerialNumber(SerialNo) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                            throw new Exception();
                    }
                    uint num_bytes_read = 0;
                    if (myFtdiDevice.Read(data, 1, ref num_bytes_read) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK || num_bytes_read != 1)
                        throw new Exception();

                    return data[0];
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        public void read(byte[] data, uint data_length)
        {
            // Reads only when at least one byte is waiting; on a short or failed read the buffer
            // keeps whatever it held and no error is reported.
            if (readable())
            {
                try
                {
                    if (!myFtdiDevice.IsOpen)
                    {
                        if (myFtdiDevice.OpenBySerialNumber(SerialNo) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                            throw new Exception();
                    }
                    uint num_bytes_read = 0;
                    if (myFtdiDevice.Read(data, data_length, ref num_bytes_read) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK || num_bytes_read != data_length)
                        throw new Exception();
                }
                catch (Exception) { }
            }
            else
                return;
        }

        /// <summary>
        /// Rewrites the USB descriptor strings and turns on the serial number; only FT232R and
        /// X-Series chips are handled, and other types are left unchanged.
        /// </summary>
        protected void WriteEE(string description, string manufacturer, string manufacturer_id, string serial_no)
        {
            FTD2XX_NET.FTDI.FT_DEVICE deviceType = FTD2XX_NET.FTDI.FT_DEVICE.FT_DEVICE_UNKNOWN;
            myFtdiDevice.GetDeviceType(ref deviceType);

            // Get and Set EEPROM values for FT232R type devices
            if (deviceType == FTD2XX_NET.FTDI.FT_DEVICE.FT_DEVICE_232R)
            {
                FTD2XX_NET.FTDI.FT232R_EEPROM_STRUCTURE eepromData = new FTD2XX_NET.FTDI.FT232R_EEPROM_STRUCTURE();
                // The current EEPROM image is read first so fields not set here keep their values.
                myFtdiDevice.ReadFT232REEPROM(eepromData);

                eepromData.Description = description;
                eepromData.Manufacturer = manufacturer;
                eepromData.ManufacturerID = manufacturer_id;
                eepromData.SerNumEnable = true;
                eepromData.SerialNumber = serial_no;

                // write or validate EEPROM
                myFtdiDevice.WriteFT232REEPROM(eepromData);
            }
            // Get and Set EEPROM values for X-Series type devices
            else if (deviceType == FTD2XX_NET.FTDI.FT_DEVICE.FT_DEVICE_X_SERIES)
            {
                FTD2XX_NET.FTDI.FT_XSERIES_EEPROM_STRUCTURE eepromData = new FTD2XX_NET.FTDI.FT_XSERIES_EEPROM_STRUCTURE();
                myFtdiDevice.ReadXSeriesEEPROM(eepromData);

                eepromData.Description = description;
                eepromData.Manufacturer = manufacturer;
                eepromData.ManufacturerID = manufacturer_id;
                eepromData.SerNumEnable = true;
                eepromData.SerialNumber = serial_no;

                // write or validate EEPROM
                myFtdiDevice.WriteXSeriesEEPROM(eepromData);
            }
        }

        /// <summary>
        /// Background loop: waits for a receive signal and calls the attached handler until
        /// StopListening sets _done.
        /// </summary>
        private void PortListener(EventWaitHandle waitHandle)
        {
            while (true)
            {
                waitHandle.WaitOne();

                if (_done)
                    break;

                rx_irq?.Invoke(this, EventArgs.Empty);
            }
        }

        private void StartListening(EventWaitHandle waitHandle)
        {
            _done = false;
            // Each StartListening starts a new background thread, so it does not hold the process
            // open at exit.
            Thread thread = new Thread(() => PortListener(waitHandle));
            thread.IsBackground = true;
            thread.Start();
        }

        private void StopListening(EventWaitHandle waitHandle)
        {
            _done = true;
            waitHandle.Set();
        }
    }
}
