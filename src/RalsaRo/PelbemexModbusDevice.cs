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
    #endregion Modbus data classes
}
