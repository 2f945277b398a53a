using System;
using System.Collections.Generic;
using System.Reflection;

namespace RalsaRo
{
    /// <summary>
    /// How a tag is held in the holding registers: one u16, or two registers (high word first)
    /// for a u32 or an IEEE-754 float.
    /// </summary>
    public enum ModbusRegisterType
    {
        U16,
        U32,
        F32
    }

    /// <summary>
    /// One entry of a register map: the first register of a tag and how it is held. An optional
    /// register is held only by the models that name it.
    /// </summary>
    public class ModbusRegister
    {
        public ushort Register;
        public string Tag;
        public ModbusRegisterType Type;
        public bool Optional;

        public ModbusRegister(ushort register, string tag, ModbusRegisterType type, bool optional = false)
        {
            Register = register;
            Tag = tag;
            Type = type;
            Optional = optional;
        }

        public int Size
        {
            get { return Type == ModbusRegisterType.U16 ? 1 : 2; }
        }
    }

    /// <summary>
    /// class GenericModbusDevice - a device on a Modbus port: polls its register blocks through
    /// the port's InterfaceRequestList into typed fields and queues writes on the same list.
    /// </summary>
    public abstract class GenericModbusDevice
    {
        public abstract object Get(string tag);                            // the value last reported, null while not read
        public abstract object Command(string name, params object[] args); // runs a named command
        public abstract bool IsType(string name);                          // is this the named model
        public abstract bool DataValid();                                  // has a poll been answered

        #region Modbus machinery

        protected byte _address;
        protected InterfaceRequestList _request_list;
        protected List<ModbusRegister> _registers = new List<ModbusRegister>();   // the registers this device holds
        protected Dictionary<string, object> _constants = new Dictionary<string, object>();  // fixed values by tag
        protected ushort[,] _blocks;            // poll blocks: first register, count
        protected int _block;                   // the block polled now
        protected bool _data_valid;
        protected bool _write_error;
        protected int _writes_pending;

        private Dictionary<string, FieldInfo> _fields = new Dictionary<string, FieldInfo>();
        private Dictionary<string, object> _owners = new Dictionary<string, object>();
        private HashSet<string> _read = new HashSet<string>();
        private object _lock = new object();

        /// <summary>
        /// Sets the device up and queues the first poll. Every register of the map must name a
        /// field of one of the value objects; optional ones are held only when named in extras.
        /// </summary>
        protected void StartPolling(byte address, InterfaceRequestList request_list, ModbusRegister[] map, string[] extras, object[] values, ushort[,] blocks)
        {
            _address = address;
            _request_list = request_list;
            _blocks = blocks;
            foreach (ModbusRegister r in map)
            {
                if (r.Optional && Array.IndexOf(extras, r.Tag) < 0)
                    continue;
                _registers.Add(r);
                foreach (object o in values)
                {
                    FieldInfo f = o.GetType().GetField(r.Tag);
                    if (f != null)
                    {
                        _fields[r.Tag] = f;
                        _owners[r.Tag] = o;
                    }
                }
                if (!_fields.ContainsKey(r.Tag))
                    throw new ArgumentException("No field for register tag " + r.Tag);
            }
            QueuePoll();
        }

        protected bool Holds(string tag)
        {
            return _fields.ContainsKey(tag) || _constants.ContainsKey(tag);
        }

        /// <summary>
        /// The value of a tag typed as its field; null while not read; ArgumentException when not held.
        /// </summary>
        protected object GetValue(string tag)
        {
            object value;
            if (_constants.TryGetValue(tag, out value))
                return value;
            if (!_fields.ContainsKey(tag))
                throw new ArgumentException("Tag not supported: " + tag);
            lock (_lock)
            {
                if (!_read.Contains(tag))
                    return null;
                return _fields[tag].GetValue(_owners[tag]);
            }
        }

        protected void QueuePoll()
        {
            _request_list.Add(new InterfaceRequest(_address, Interface_Commands.MB_RD, _blocks[_block, 0], _blocks[_block, 1], null, PollDone));
        }

        private void PollDone(InterfaceRequest request)
        {
            if (request.result == Interface_Returns.R_MB_OK)
            {
                Decode(request.register, request.reply);
                _data_valid = true;
            }
            _block = (_block + 1) % _blocks.GetLength(0);
            QueuePoll();
        }

        /// <summary>
        /// Queues one write (0x10) of tags that lie in consecutive registers, in register order.
        /// </summary>
        protected void Write(string[] tags, object[] values)
        {
            if (values == null || values.Length != tags.Length)
                throw new ArgumentException("Wrong number of values");
            List<ushort> data = new List<ushort>();
            ushort first = 0;
            for (int i = 0; i < tags.Length; i++)
            {
                ModbusRegister r = _registers.Find(x => String.Compare(x.Tag, tags[i]) == 0);
                if (r == null)
                    throw new ArgumentException("Tag not supported: " + tags[i]);
                if (i == 0)
                    first = r.Register;
                else if (r.Register != first + data.Count)
                    throw new ArgumentException("Tags not consecutive: " + tags[i]);
                data.AddRange(Encode(r.Type, values[i]));
            }
            lock (_lock)
            {
                _write_error = false;
                _writes_pending++;
            }
            _request_list.Add(new InterfaceRequest(_address, Interface_Commands.MB_MW, first, (ushort)data.Count, data.ToArray(), WriteDone));
        }

        private void WriteDone(InterfaceRequest request)
        {
            // the written registers are decoded as if read, so Get shows them at once
            if (request.result == Interface_Returns.R_MB_OK)
                Decode(request.register, request.data);
            lock (_lock)
            {
                if (request.result != Interface_Returns.R_MB_OK)
                    _write_error = true;
                _writes_pending--;
            }
        }

        protected bool WritePending()
        {
            lock (_lock)
            {
                return _writes_pending > 0;
            }
        }

        protected bool WriteError()
        {
            lock (_lock)
            {
                return _write_error;
            }
        }

        #endregion Modbus machinery

        #region Register conversion

        /// <summary>
        /// Stores every held tag that lies wholly in regs (starting at register first).
        /// </summary>
        private void Decode(ushort first, ushort[] regs)
        {
            if (regs == null)
                return;
            lock (_lock)
            {
                foreach (ModbusRegister r in _registers)
                {
                    int i = r.Register - first;
                    if (i < 0 || i + r.Size > regs.Length)
                        continue;
                    object raw;
                    uint u32 = r.Size == 2 ? ((uint)regs[i] << 16) | regs[i + 1] : 0;
                    if (r.Type == ModbusRegisterType.U16)
                        raw = regs[i];
                    else if (r.Type == ModbusRegisterType.U32)
                        raw = u32;
                    else
                        raw = BitConverter.ToSingle(BitConverter.GetBytes(u32), 0);
                    FieldInfo f = _fields[r.Tag];
                    Type t = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                    f.SetValue(_owners[r.Tag], t.IsEnum ? Enum.ToObject(t, raw) : Convert.ChangeType(raw, t));
                    _read.Add(r.Tag);
                }
            }
        }

        private static ushort[] Encode(ModbusRegisterType type, object value)
        {
            if (type == ModbusRegisterType.U16)
                return new ushort[] { Convert.ToUInt16(value) };
            uint u32;
            if (type == ModbusRegisterType.U32)
                u32 = Convert.ToUInt32(value);
            else
                u32 = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0);
            return new ushort[] { (ushort)(u32 >> 16), (ushort)(u32 & 0xFFFF) };
        }

        #endregion Register conversion
    }
}
