using System;
using System.Collections.Generic;
using System.Globalization;

namespace RalsaRo
{
    /// <summary>
    /// class PelbemexModbusDevice - Pelbemex specific methods and properties
    /// </summary>
    public abstract class PelbemexModbusDevice : GenericModbusDevice
    {
        #region Constructors

        protected PelbemexModbusDevice() { }

        #endregion Constructors

        #region Register map, product tables and commands

        /// <summary>
        /// The holding registers (read 0x03, write 0x10). Optional ones are held only by the models
        /// that name them.
        /// </summary>
        protected static readonly ModbusRegister[] RegisterMap =
        {
            // readings
            new ModbusRegister(0, "Temperature", ModbusRegisterType.F32),
            new ModbusRegister(2, "SensorTemp", ModbusRegisterType.F32),
            new ModbusRegister(4, "MaxTemp", ModbusRegisterType.F32),
            new ModbusRegister(6, "MinTemp", ModbusRegisterType.F32),
            new ModbusRegister(8, "AverageTemp", ModbusRegisterType.F32),
            new ModbusRegister(10, "FilteredTemp", ModbusRegisterType.F32),
            new ModbusRegister(12, "PCBTemp", ModbusRegisterType.F32),
            new ModbusRegister(14, "ReflectedTemp", ModbusRegisterType.F32),
            new ModbusRegister(16, "SystemStatus", ModbusRegisterType.U16),
            new ModbusRegister(17, "OutputMode", ModbusRegisterType.U16),
            // config
            new ModbusRegister(20, "ModbusAddr", ModbusRegisterType.U16),
            new ModbusRegister(21, "SenType", ModbusRegisterType.U16),
            new ModbusRegister(22, "SenFOV", ModbusRegisterType.U16),
            new ModbusRegister(23, "SerialNo", ModbusRegisterType.U32),
            new ModbusRegister(25, "Revision", ModbusRegisterType.U16),
            new ModbusRegister(26, "PCB_SerialNo", ModbusRegisterType.U32),
            new ModbusRegister(28, "SensorRange", ModbusRegisterType.U16),
            new ModbusRegister(29, "FibreLength", ModbusRegisterType.U16, true),
            new ModbusRegister(30, "OutputSelect", ModbusRegisterType.U16),
            new ModbusRegister(31, "ReflectedOnOff", ModbusRegisterType.U16),
            new ModbusRegister(32, "AveragePeriod", ModbusRegisterType.U16),
            new ModbusRegister(33, "HoldMode", ModbusRegisterType.U16),
            new ModbusRegister(34, "HoldPeriod", ModbusRegisterType.U16),
            new ModbusRegister(35, "Threshold", ModbusRegisterType.U16),
            new ModbusRegister(36, "Emissivity", ModbusRegisterType.F32),
            // settings
            new ModbusRegister(40, "T_Low", ModbusRegisterType.F32),
            new ModbusRegister(42, "T_High", ModbusRegisterType.F32),
            new ModbusRegister(44, "RangeMin", ModbusRegisterType.F32),
            new ModbusRegister(46, "RangeMax", ModbusRegisterType.F32),
            new ModbusRegister(48, "DACA_Lo", ModbusRegisterType.F32),
            new ModbusRegister(50, "DACA_Hi", ModbusRegisterType.F32),
            new ModbusRegister(52, "DACB_Lo", ModbusRegisterType.F32, true),
            new ModbusRegister(54, "DACB_Hi", ModbusRegisterType.F32, true),
            new ModbusRegister(56, "DACC_Lo", ModbusRegisterType.F32, true),
            new ModbusRegister(58, "DACC_Hi", ModbusRegisterType.F32, true),
            new ModbusRegister(60, "Gain", ModbusRegisterType.F32),
            new ModbusRegister(62, "Offset", ModbusRegisterType.F32),
            new ModbusRegister(64, "kO", ModbusRegisterType.F32),
            new ModbusRegister(66, "kA", ModbusRegisterType.F32),
            new ModbusRegister(68, "V_ATS", ModbusRegisterType.F32),
            new ModbusRegister(70, "V_OTS", ModbusRegisterType.F32),
            new ModbusRegister(72, "L_A", ModbusRegisterType.F32),
            new ModbusRegister(74, "L_O", ModbusRegisterType.F32)
        };

        /// <summary>
        /// Poll blocks (first register, count): readings first, then config, then settings.
        /// </summary>
        protected static readonly ushort[,] PollBlocks = { { 0, 18 }, { 20, 18 }, { 40, 36 } };

        /// <summary>
        /// The write commands and the tags each writes, in register order (one write each).
        /// </summary>
        protected static readonly Dictionary<string, string[]> WriteCommands = new Dictionary<string, string[]>
        {
            { "WriteTemperatureRange", new string[] { "T_Low", "T_High" } },
            { "WriteMode", new string[] { "OutputMode" } },
            { "WriteDCC", new string[] { "DACA_Lo", "DACA_Hi" } },
            { "WriteDCC2", new string[] { "DACB_Lo", "DACB_Hi" } },
            { "WriteDCC3", new string[] { "DACC_Lo", "DACC_Hi" } },
            { "SetOutputSelect", new string[] { "OutputSelect" } },
            { "WriteSerialNo_FOV", new string[] { "SenType", "SenFOV", "SerialNo" } },
            { "WriteFixedRange", new string[] { "SensorRange" } },
            { "WritekOkA", new string[] { "kO", "kA" } },
            { "WriteFilterThreshold", new string[] { "Threshold" } },
            { "WriteFibreLength", new string[] { "FibreLength" } }
        };

        /// <summary>
        /// Output channels A, B, C: the low and high end and units a calibration expects.
        /// </summary>
        protected static readonly string[] OutChannels = { "A", "B", "C" };
        protected static readonly float[] OutLo = { 4f, 0f, 0f };
        protected static readonly float[] OutHi = { 20f, 10f, 5f };
        protected static readonly string[] OutUnits = { "mA", "V", "V" };

        /// <summary>
        /// The columns of a calibration record (those the model holds).
        /// </summary>
        protected static readonly string[] CalTags = { "SerialNo", "SenType", "DACA_Lo", "DACA_Hi", "DACB_Lo", "DACB_Hi", "DACC_Lo", "DACC_Hi", "kO", "kA" };

        protected static readonly PelbemexTemperatureRange[] TemperatureRanges =
        {
            new PelbemexTemperatureRange("0 to 250°C", 0f, 250f),
            new PelbemexTemperatureRange("0 to 500°C", 0f, 500f),
            new PelbemexTemperatureRange("0 to 1000°C", 0f, 1000f),
            new PelbemexTemperatureRange("-40 to 2000°C", -40f, 2000f)
        };

        protected static readonly PelbemexSensorTypeName[] SensorTypes =
        {
            new PelbemexSensorTypeName("PyroMini USB", (int)PelbemexSensorType.tPyroMiniUSB),
            new PelbemexSensorTypeName("PyroMini Bus", (int)PelbemexSensorType.tPyroMiniBus),
            new PelbemexSensorTypeName("FibreMini C", (int)PelbemexSensorType.tFibreMiniC),
            new PelbemexSensorTypeName("FibreMini B", (int)PelbemexSensorType.tFibreMiniB),
            new PelbemexSensorTypeName("PyroUSB", (int)PelbemexSensorType.tPyroUSB),
            new PelbemexSensorTypeName("ExTemp", (int)PelbemexSensorType.tExTemp)
        };

        protected static readonly PelbemexFixedTemperatureRange[] LensRanges =
        {
            new PelbemexFixedTemperatureRange("-20 to 500°C", 0, -20f, 500f, 1.0f),
            new PelbemexFixedTemperatureRange("0 to 1000°C", 1, 0f, 1000f, 1.2f),
            new PelbemexFixedTemperatureRange("250 to 2000°C", 2, 250f, 2000f, 1.5f, 2000f)
        };

        protected static readonly PelbemexFixedTemperatureRange[] FibreRanges =
        {
            new PelbemexFixedTemperatureRange("250 to 1000°C", 0, 250f, 1000f, 2.0f, 1500f),
            new PelbemexFixedTemperatureRange("500 to 2000°C", 1, 500f, 2000f, 2.5f, 2500f)
        };

        protected static readonly PelbemexFieldOfView[] LensFOVs =
        {
            new PelbemexFieldOfView("2:1", 0),
            new PelbemexFieldOfView("15:1", 1),
            new PelbemexFieldOfView("30:1", 2)
        };

        protected static readonly PelbemexFieldOfView[] FibreFOVs =
        {
            new PelbemexFieldOfView("Fibre 8:1", 0),
            new PelbemexFieldOfView("Fibre 20:1", 1)
        };

        protected static readonly PelbemexFibreLength[] FibreLengths =
        {
            new PelbemexFibreLength("1 m", 0, 1.0f),
            new PelbemexFibreLength("2 m", 1, 1.05f),
            new PelbemexFibreLength("5 m", 2, 1.12f)
        };

        protected static bool IsFibre(int type)
        {
            return type == (int)PelbemexSensorType.tFibreMiniC || type == (int)PelbemexSensorType.tFibreMiniB;
        }

        protected pyromini_t _data = new pyromini_t();
        protected pyromini_cal_t _cal = new pyromini_cal_t();
        protected pyromini_ext_t _ext = new pyromini_ext_t();

        /// <summary>
        /// The model's name as the current OEM calls it (IsType).
        /// </summary>
        protected abstract string OEMName { get; }

        /// <summary>
        /// Starts polling; extras names the optional registers the model holds.
        /// </summary>
        protected void Start(byte address, InterfaceRequestList request_list, params string[] extras)
        {
            StartPolling(address, request_list, RegisterMap, extras, new object[] { _data, _cal, _ext }, PollBlocks);
            for (int i = 0; i < OutChannels.Length; i++)
            {
                if (Holds("DAC" + OutChannels[i] + "_Lo"))
                {
                    _constants["Out" + OutChannels[i] + "Lo"] = OutLo[i];
                    _constants["Out" + OutChannels[i] + "Hi"] = OutHi[i];
                    _constants["Out" + OutChannels[i] + "Units"] = OutUnits[i];
                }
            }
        }

        public override object Get(string tag)
        {
            return GetValue(tag);
        }

        public override bool IsType(string name)
        {
            return String.Compare(name, OEMName) == 0;
        }

        public override bool DataValid()
        {
            return _data_valid;
        }

        public override object Command(string name, params object[] args)
        {
            string[] tags;
            if (WriteCommands.TryGetValue(name, out tags))
            {
                Write(tags, args);
                return null;
            }
            switch (name)
            {
                case "WritePending":
                    return WritePending();
                case "WriteError":
                    return WriteError();
                case "GetTemperatureRanges":
                    return TemperatureRanges;
                case "GetSensorTypes":
                    return SensorTypes;
                case "GetFixedTemperatureRanges":
                    return IsFibre((int)args[0]) ? FibreRanges : LensRanges;
                case "GetFOVs":
                    return IsFibre((int)args[0]) ? FibreFOVs : LensFOVs;
                case "GetFibreLengths":
                    if (!Holds("FibreLength"))
                        throw new ArgumentException("Fibre lengths not supported");
                    return FibreLengths;
                case "GetCalHeader":
                case "GetCalRecord":
                    List<string> columns = new List<string>();
                    foreach (string tag in CalTags)
                    {
                        if (Holds(tag))
                            columns.Add(name == "GetCalHeader" ? tag : Convert.ToString(GetValue(tag), CultureInfo.InvariantCulture));
                    }
                    return String.Join(",", columns);
            }
            throw new ArgumentException("Unknown command: " + name);
        }

        #endregion Register map, product tables and commands

        /// <summary>
        /// Values count up from zero in declaration order, so inserting a member renumbers every
        /// one after it.
        /// </summary>
        public enum CalibrationStatus : int
        {
            CalibrationOK = 0,
            CalibrationGainLow,
            CalibrationGainHigh,
            CalibrationOffsetLow,
            CalibrationOffsetHigh,
            CalibrationLaOutOfRange,
            CalibrationLlowOutOfRange,
            CalibrationLhighOutOfRange,
            CalibrationOutOfRange
        };

        /// <summary>
        /// Output mode (pyromini_t ver 35+)
        /// </summary>
        public enum mode_t : int
        {
            /// <summary>
            /// Values are the raw codes written to the device, so members must keep these exact
            /// numbers rather than their order.
            /// </summary>
            Normal = 0x10,      // Normal mode and data return
            Cal_4mA = 0x60,     // Calibrate the 4mA point
            Cal_8mA = 0x61,     // Calibrate the 8mA point
            Cal_12mA = 0x62,    // Calibrate the 12mA point
            Cal_16mA = 0x63,    // Calibrate the 16mA point
            Cal_20mA = 0x64,    // Calibrate the 20mA point
            /// <summary>
            /// Relay values sit between Normal and the calibration codes numerically even though
            /// they are declared last.
            /// </summary>
            RelayMode1 = 0x20,    // Force the relay closed
            RelayMode2 = 0x21,    // Force the relay open
            RelayMode3 = 0x22,    // Run noisy e.g. need to clear the data memory following reprogramming, 3 is Internal Check, Low temp indicator
            RelayMode4 = 0x23     // Run noisy e.g. need to clear the data memory following reprogramming, 4 is Internal Check, Ambient temp indicator
        }

        /// <summary>
        /// PelbemexModbusDevice status_flags_t - Pyromini/UHTPM system flags (ver 31+)
        /// </summary>
        public enum status_flags_t : int
        {
            /// <summary>
            /// Each flag is a single bit, so several can be combined in one status word and tested
            /// with a bitwise AND; bits 0 and 4 to 6 carry no named flag here.
            /// </summary>
            dC_dF_f = 2,       // scaling of output 0=22.0C , 1=72.2F
            HOLDP_f = 4,       // Hold Period running
            PK_VL_f = 8,       // Peak Valley logic 
            TB_EN_f = 128,     // turn on background subtraction mode
        }
    }

    #region Modbus data classes
    /// <summary>
    /// The Modbus Data storage Class
    /// </summary>
    public class pyromini_t
    {
        public ushort ModbusAddr;       // device modbus address
        public ushort SenType;          // sensor type
        public ushort SenFOV;           // sensor field of view
        public uint SerialNo;           // Pelbemex instrument serial number
        /// <summary>
        /// Nullable readings stay null until a value has been read, so a displayed zero can be told
        /// apart from "not yet read".
        /// </summary>
        public float? Temperature;      // temperature from UHTPelbemex based on K factor and V_OTA
        public float? SensorTemp;       // 32-bit floating point
        public float? MaxTemp;          // 32-bit floating point
        public float? MinTemp;          // 32-bit floating point
        public float? AverageTemp;      // 32-bit floating point
        public float? FilteredTemp;     // 32-bit floating point
        public float? PCBTemp;          // 32-bit floating point
        public ushort ReflectedOnOff;   // reflected compensation on/off
        public float? ReflectedTemp;    // reflected temperature if enabled
        public float? T_Low;            // 32-bit floating point
        public float? T_High;           // 32-bit floating point
        public ushort SystemStatus;     // system status
        public ushort AveragePeriod;    // the average/averaging period in milliseconds
        /// <summary>
        /// Starts as HoldOff, so a fresh object reports no hold processing until the device says
        /// otherwise.
        /// </summary>
        public ProcessingType HoldMode; // hold mode
        public ushort HoldPeriod;       // the hold period in milli-seconds
        public float? Emissivity;       // 32-bit floating point

        public float? AL1SP;        // Pyromini Alarm1 Setpoint °C (from ver59) (one word is 16 bits)
        public float? AL1HYS;       // Pyromini Alarm1 Setpoint hysteresis °C (from ver59)
        public float? AL2SP;        // Pyromini Alarm2 Setpoint °C (from ver59)
        public float? AL2HYS;       // Pyromini Alarm2 Setpoint hysteresis °C (from ver59)
        // Contacts on the Alarm pcb are normally open (NO)
        // Relays are ON when contact is closed (alarm in alarm condition, HO or active) and it lights the AL_ON LED in that case
        public ushort AL1STA0;      // Pyromini Pyromini Alarm1 Output State (0=OFF=False (no alarm, NO), 1=ON=True (alarm), aka Coil/Relay Status) (from ver 60)
        public ushort AL2STA0;      // Pyromini Pyromini Alarm2 Output State (0=OFF=False (no alarm, NO), 1=ON=True (alarm), aka Coil/Relay Status) (from ver 60)
        /// <summary>
        /// AL1STA1 and AL2STA1 each hold both alarm bits, bit 0 for alarm 1 and bit 1 for alarm 2;
        /// a value of 3 means both contacts are closed.
        /// </summary>
        public ushort AL1STA1;      // Coil/Relay status (bit0 = Alarm 1, bit1 = Alarm 2) +Contacts are closed in case of Alarm
        public ushort AL2STA1;      // Coil/Relay status (bit0 = Alarm 1, bit1 = Alarm 2) +Contacts are closed in case of Alarm

        #region Constructors
        /// <summary>
        /// Counts and flags start at zero and every float reading starts null, so only values
        /// actually read are reported.
        /// </summary>
        public pyromini_t()
        {
            ModbusAddr = 0;
            SenType = 0;
            SenFOV = 0;
            SerialNo = 0;
            Temperature = null;
            SensorTemp = null;
            MaxTemp = null;
            MinTemp = null;
            AverageTemp = null;
            FilteredTemp = null;
            PCBTemp = null;
            ReflectedOnOff = 0;
            ReflectedTemp = null;
            T_Low = null;
            T_High = null;
            SystemStatus = 0;
            AveragePeriod = 0;
            HoldMode = ProcessingType.HoldOff;
            HoldPeriod = 0;
            Emissivity = null;
            AL1SP = null;
            AL1HYS = null;
            AL2SP = null;
            AL2HYS = null;
            AL1STA0 = 0;
            AL2STA0 = 0;
            AL1STA1 = 0;
            AL2STA1 = 0;
        }
        #endregion Constructors
    }

    /// <summary>
    /// The Modbus Calibration Data Class
    /// </summary>
    public class pyromini_cal_t
    {
        public float? DACA_Lo;                                  // DACA low calibration point: DAC output count for 4 mA
        public float? DACA_Hi;                                  // DACA high calibration point: DAC output count for 20 mA

        public float? Gain;                                     // Calibration Gain (ScaledADC)
        public float? Offset;                                   // Calibration Offset
        public float? kA;                                       // kA unit: (hundred microvolt in factory, modified to °C after scaling by user)
        public float? kO;                                       // kO unit: (hundred microvolt in factory, modified to °C after scaling by user)
        /// <summary>
        /// Held in raw counts, unlike the °C limits L_A and L_O, so it must never be compared
        /// directly with a temperature.
        /// </summary>
        public ushort Threshold;                                // Threshold (V_OTS) of the UHTPelbemex settings (counts/bits) for transition from OTA to ATS calculation (Tact=kA*V_ACT) (not °C!)
        /// <summary>
        /// At or above the threshold the ambient result is kA times V_ACT; for example kA 0.5 with
        /// V_ACT 200 gives 100.
        /// </summary>
        public float? V_ATS;                                    // >= threshold, TAMB =kA*V_ACT
        public float? V_OTS;                                    // <= threshold, TOBJ =kO*V_OBJ
        /// <summary>
        /// L_A and L_O are documented as limited to -40 to +400, but nothing here enforces that
        /// range.
        /// </summary>
        public float? L_A;                                      // Low threshold [-40 ~+400]: when Tamb is below this point, V_ATS is disabled.
        public float? L_O;                                      // Low threshold [-40 ~+400]: when Tobj is below this point, V_OTS is disabled.

        /// <summary>
        /// Saved before a calibration point is run so the device can be put back into this output
        /// mode once that point finishes.
        /// </summary>
        public PelbemexModbusDevice.mode_t OutputMode;             // State used to indicate what output mode so that it may be restored at the end of a calibration point operation

        #region Constructors
        /// <summary>
        /// Starts in Normal output mode, so restoring after a calibration without reading the mode
        /// first returns the device to Normal.
        /// </summary>
        public pyromini_cal_t()
        {
            DACA_Lo = null;
            DACA_Hi = null;
            Gain = null;
            Offset = null;
            kA = null;
            kO = null;
            Threshold = 0;
            V_ATS = null;
            V_OTS = null;
            L_A = null;
            L_O = null;
            OutputMode = PelbemexModbusDevice.mode_t.Normal;
        }
        #endregion Constructors
    }

    /// <summary>
    /// The values the pages read that pyromini_t / pyromini_cal_t do not hold
    /// </summary>
    public class pyromini_ext_t
    {
        public float? RangeMin;         // lowest temperature the output range may start at
        public float? RangeMax;         // highest temperature the output range may end at
        public ushort Revision;         // firmware revision
        public uint PCB_SerialNo;       // PCB serial number
        public ushort SensorRange;      // index of the fixed temperature range
        public ushort FibreLength;      // index of the fibre length (FibreMini)
        public ushort OutputSelect;     // the DAC channel calibrated: 0 = A, 1 = B, 2 = C
        public float? DACB_Lo;          // DACB low calibration point
        public float? DACB_Hi;          // DACB high calibration point
        public float? DACC_Lo;          // DACC low calibration point
        public float? DACC_Hi;          // DACC high calibration point
    }
    #endregion Modbus data classes
}
