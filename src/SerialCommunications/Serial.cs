using System;
using System.IO.Ports;

namespace SerialCommunications
{
    /// <summary>
    /// Wrapper over SerialPort that gives a small put/get character API.
    /// </summary>
    public class Serial
    {
        /// <summary>
        /// object to encapsulate a serial port
        /// </summary>
        protected SerialPort port;

        /// <summary>
        /// attached receive handler
        /// </summary>
        protected SerialDataReceivedEventHandler rx_irq;

        /// <summary>
        /// constructor for serial port
        /// </summary>
        /// <param name="com_port"></param>
        public Serial(String com_port)
        {
            // Up to five open attempts; if all fail, port is left null.
            for(int i=0; i<5; i++)
            {
                try
                {
                    port = new SerialPort(com_port);
                    port.Open();
                }
                catch
                {
                    port = null;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// destructor for serial port
        /// </summary>
        ~Serial()
        {
            if (port != null && port.IsOpen)
                port.Close();
        }

        //Is the connection open? Not when the constructor could not open the port.
        public bool IsOpen()
        {
            if (port != null && port.IsOpen)
                return true;

            return false;
        }

        //As it says - please close
        public void Close()
        {
            if (IsOpen()) port.Close();
        }

        /// <summary>
        /// attach rx irq handler
        /// </summary>
        /// <param name="handler">c# function to use as an interrupt handler</param>
        public void attach(SerialDataReceivedEventHandler handler)
        {
            // Removes the previous handler before adding the new one, so only one handler is
            // attached at a time.
            try
            {
                port.DataReceived -= rx_irq;
            }
            finally
            {
                port.DataReceived += handler;
                rx_irq = handler;
                // Opens the port if needed so DataReceived can fire.
                if (!port.IsOpen)
                    port.Open();
            }
        }

        /// <summary>
        /// set the baud rate
        /// </summary>
        /// <param name="baud_rate"></param>
        public void baud(int baud_rate)
        {
             port.BaudRate = baud_rate;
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
            port.StopBits = stop_bits;
            port.DataBits = data_bits;
            port.Parity = parity;
        }

        /// <summary>
        /// is there data in the system rx buffer ready?
        /// </summary>
        /// <returns>0 if no data available, else non-zero</returns>
        public bool readable()
        {
            if (port != null && port.IsOpen)
            {
                if (port.BytesToRead > 0)
                    return true;

                return false;
            }

            return false;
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
                if (!port.IsOpen)
                    port.Open();
                // Writes only if the open succeeded; an error returns 0 in place of the byte.
                if (port.IsOpen)
                    port.Write(data,0,1);
                return c;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// get byte from serial port
        /// </summary>
        /// <returns>byte from serial port or null if failed</returns>
        public byte? getc()
        {
            if (readable())
                return (byte)port.ReadByte();

            return null;
        }
    }
}
