using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Timers;
using SerialCommunications;

namespace RalsaRo
{
    /// <summary>
    /// Modbus RTU master on a serial port. SendRequest sends the frame and returns; the reply is
    /// taken in by polling on a one-shot timer (Mono's SerialPort raises no DataReceived).
    /// </summary>
    public class Modbus : PelbemexInterface
    {
        protected const float PollPeriod = 0.005f;          // seconds between receive polls
        protected const float ReplyTimeout = 0.5f;          // seconds for the slave to start answering
        protected const float SlowReplyTimeout = 1.5f;      // the same for a slow device (ExTemp)

        protected Serial _serial;
        protected bool _open;                   // false if the port did not open, or once closed
        protected int _baud;
        protected bool _slow;                   // the device answers slowly: longer reply timeout
        protected bool _echo;                   // the link echoes every byte sent
        protected object _lock;
        protected DrameRo.Timeout _poll;
        protected Stopwatch _clock;             // time since the frame was sent
        protected float _timeout;               // reply timeout of the request on the wire (s)
        protected InterfaceRequest _request;    // the request on the wire
        protected byte[] _tx;                   // its frame
        protected byte[] _rx;                   // the reply so far
        protected int _rx_count;
        protected int _echo_count;              // echoed bytes still to drop

        #region Constructors
        /// <summary>
        /// open a Modbus RTU port; if it does not open, every request ends in R_MB_TO
        /// </summary>
        /// <param name="slow">the device answers slowly (ExTemp)</param>
        /// <param name="echo">the link echoes every byte sent (CI5413)</param>
        public Modbus(string port, int baud, Parity parity, StopBits stopbits, int databits, bool slow, bool echo)
            : this(baud, slow, echo)
        {
            _serial = new Serial(port);
            try
            {
                _serial.baud(baud);
                _serial.format(databits, stopbits, parity);
                _open = true;
            }
            catch (NullReferenceException)
            {
                // Serial leaves its port null when it cannot open it
                _open = false;
            }
        }

        /// <summary>
        /// the framing only; a derived interface opens its own byte source and sets _open
        /// </summary>
        protected Modbus(int baud, bool slow, bool echo)
        {
            _baud = baud;
            _slow = slow;
            _echo = echo;
            _open = false;
            _lock = new object();
            _poll = new DrameRo.Timeout();
            _clock = new Stopwatch();
            _rx = new byte[260];
        }
        #endregion Constructors

        #region Byte source
        protected virtual void PutFrame(byte[] frame)
        {
            foreach (byte c in frame)
                _serial.putc(c);
        }

        protected virtual bool Readable()
        {
            return _serial.readable();
        }

        protected virtual byte? GetByte()
        {
            return _serial.getc();
        }

        /// <summary>
        /// drop whatever is waiting (late replies of earlier requests)
        /// </summary>
        protected virtual void Purge()
        {
            while (GetByte() != null)
            {
            }
        }

        protected virtual void ClosePort()
        {
            _serial.Close();
        }
        #endregion Byte source

        /// <summary>
        /// send the request's frame and return; status goes TX, WAIT, RX and back to IDLE
        /// </summary>
        public override void SendRequest(InterfaceRequest request)
        {
            byte[] frame = BuildFrame(request);
            lock (_lock)
            {
                _request = request;
                _tx = frame;
                _rx_count = 0;
                _echo_count = _echo ? frame.Length : 0;
                int reply_length = (request.command == Interface_Commands.MB_RD) ? 5 + 2 * request.count : 8;
                // plus the time on the wire, 11 bits a character
                _timeout = (_slow ? SlowReplyTimeout : ReplyTimeout) + (frame.Length + _echo_count + reply_length) * 11.0f / _baud;

                status.return_code = Interface_Returns.R_MB_INIT;
                status.command = request.command;
                status.mode = Interface_Modes.M_MB_TX;
                if (_open)
                {
                    Purge();
                    PutFrame(frame);
                }
                status.mode = Interface_Modes.M_MB_WAIT;
                _clock.Restart();
                _poll.attach(PollStep, PollPeriod);
            }
        }

        /// <summary>
        /// close the port; a request on the wire then times out
        /// </summary>
        public override void Disconnect()
        {
            lock (_lock)
            {
                if (_open)
                    ClosePort();
                _open = false;
            }
        }

        /// <summary>
        /// one poll step: take in what has arrived, else time out, else poll again
        /// </summary>
        private void PollStep(object sender, ElapsedEventArgs e)
        {
            lock (_lock)
            {
                if (status.mode == Interface_Modes.M_MB_IDLE)
                    return;
                Receive();
                if (status.mode == Interface_Modes.M_MB_IDLE)
                    return;
                if (_clock.Elapsed.TotalSeconds > _timeout)
                    Finish(Interface_Returns.R_MB_TO);
                else
                    _poll.attach(PollStep, PollPeriod);
            }
        }

        /// <summary>
        /// take in the bytes waiting and finish the request once its reply is complete
        /// </summary>
        protected void Receive()
        {
            lock (_lock)
            {
                while (status.mode != Interface_Modes.M_MB_IDLE && _open && Readable())
                {
                    byte? c = GetByte();
                    if (c == null)
                        break;
                    if (_echo_count > 0)
                    {
                        _echo_count--;
                        continue;
                    }
                    status.mode = Interface_Modes.M_MB_RX;
                    _rx[_rx_count++] = c.Value;
                    CheckReply();
                }
            }
        }

        /// <summary>
        /// the length of the reply frame from its header, 0 while not known yet, -1 for a
        /// function this master does not use
        /// </summary>
        private int ReplyLength()
        {
            if (_rx_count < 2)
                return 0;
            byte function = _rx[1];
            if ((function & 0x80) != 0)
                return 5;
            if (function == (byte)Interface_Commands.MB_RD)
                return (_rx_count < 3) ? 0 : 5 + _rx[2];
            if (function == (byte)Interface_Commands.MB_WR || function == (byte)Interface_Commands.MB_MW)
                return 8;
            return -1;
        }

        private void CheckReply()
        {
            int length = ReplyLength();
            if (length < 0)
            {
                Finish(Interface_Returns.R_MB_MM);
                return;
            }
            if (length == 0 || _rx_count < length)
                return;

            ushort crc = Crc16(_rx, length - 2);
            if (_rx[length - 2] != (byte)crc || _rx[length - 1] != (byte)(crc >> 8))
            {
                Finish(Interface_Returns.R_MB_CRC);
                return;
            }
            byte function = (byte)_request.command;
            if (_rx[0] != _request.address || (_rx[1] & 0x7F) != function)
            {
                Finish(Interface_Returns.R_MB_MM);
                return;
            }
            if (_rx[1] != function)
            {
                Finish(Interface_Returns.R_MB_EX);
                return;
            }

            if (_request.command == Interface_Commands.MB_RD)
            {
                if (_rx[2] != 2 * _request.count)
                {
                    Finish(Interface_Returns.R_MB_MM);
                    return;
                }
                ushort[] reply = new ushort[_request.count];
                for (int i = 0; i < reply.Length; i++)
                    reply[i] = (ushort)((_rx[3 + 2 * i] << 8) | _rx[4 + 2 * i]);
                _request.reply = reply;
            }
            else
            {
                // a write reply repeats the register and the value (0x06) or count (0x10)
                for (int i = 2; i < 6; i++)
                {
                    if (_rx[i] != _tx[i])
                    {
                        Finish(Interface_Returns.R_MB_MM);
                        return;
                    }
                }
            }
            Finish(Interface_Returns.R_MB_OK);
        }

        /// <summary>
        /// end the request: the return code first, then idle
        /// </summary>
        private void Finish(Interface_Returns return_code)
        {
            _poll.detach();
            status.return_code = return_code;
            status.mode = Interface_Modes.M_MB_IDLE;
        }

        /// <summary>
        /// the RTU frame of a request, CRC low byte first
        /// </summary>
        protected static byte[] BuildFrame(InterfaceRequest request)
        {
            byte[] frame;
            switch (request.command)
            {
                case Interface_Commands.MB_RD:
                    frame = new byte[8];
                    Put16(frame, 4, request.count);
                    break;
                case Interface_Commands.MB_WR:
                    frame = new byte[8];
                    Put16(frame, 4, request.data[0]);
                    break;
                case Interface_Commands.MB_MW:
                    frame = new byte[9 + 2 * request.count];
                    Put16(frame, 4, request.count);
                    frame[6] = (byte)(2 * request.count);
                    for (int i = 0; i < request.count; i++)
                        Put16(frame, 7 + 2 * i, request.data[i]);
                    break;
                default:
                    throw new ArgumentException("Modbus command not supported: " + request.command);
            }
            frame[0] = request.address;
            frame[1] = (byte)request.command;
            Put16(frame, 2, request.register);
            ushort crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }

        private static void Put16(byte[] frame, int index, ushort value)
        {
            frame[index] = (byte)(value >> 8);
            frame[index + 1] = (byte)value;
        }

        /// <summary>
        /// CRC-16/MODBUS of the first length bytes
        /// </summary>
        protected static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc = (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
