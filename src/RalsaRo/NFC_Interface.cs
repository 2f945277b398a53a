using System;
using System.IO.Ports;
using SerialCommunications;

namespace RalsaRo
{
    /// <summary>
    /// Modbus RTU through an FTDI NFC reader opened by its serial number
    /// </summary>
    public class NFC_Interface : Modbus
    {
        protected FTDI_Serial _ftdi;

        #region Constructors
        /// <summary>
        /// open the reader; while it is not open, each write tries to open it again and the
        /// requests end in R_MB_TO
        /// </summary>
        /// <param name="port">the reader's FTDI serial number</param>
        public NFC_Interface(string port)
            : base(9600, false, false)
        {
            _ftdi = new FTDI_Serial(port);
            try
            {
                _ftdi.baud(9600);
                _ftdi.format(8, StopBits.One, Parity.None);
                // the driver wakes this on received characters; the poll timer still keeps time
                _ftdi.attach(delegate { Receive(); });
                _open = true;
            }
            catch (NullReferenceException)
            {
                // not reached: FTDI_Serial keeps its device object when the open fails
                _open = false;
            }
        }
        #endregion Constructors

        #region Byte source
        protected override void PutFrame(byte[] frame)
        {
            _ftdi.write(frame, frame.Length);
        }

        protected override bool Readable()
        {
            return _ftdi.readable();
        }

        protected override byte? GetByte()
        {
            return _ftdi.getc();
        }

        protected override void Purge()
        {
            _ftdi.purge();
        }

        protected override void ClosePort()
        {
            _ftdi.Close();
        }
        #endregion Byte source
    }
}
