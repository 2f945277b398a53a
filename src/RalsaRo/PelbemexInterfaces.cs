using System;

namespace RalsaRo
{
    /// <summary>
    /// Keep Port-connection status in here
    /// </summary>
    public class InterfaceStatus
    {
        public Interface_Commands command;          // the command set for sending
        public Interface_Modes mode;                // the internal mode
        public Interface_Returns return_code;       // our return status

        #region Constructors
        public InterfaceStatus()
        {
            // These three defaults define the idle state; a derived interface that resets its
            // status should restore the same values so callers see a consistent "ready" state.
            command = Interface_Commands.MB_NONE;
            mode = Interface_Modes.M_MB_IDLE;
            return_code = Interface_Returns.R_MB_INIT;
        }
        #endregion Constructors
    }

    /// <summary>
    /// Generic methods and properties for a comms interface
    /// (USBUART or Modbus)
    /// </summary>
    public abstract class PelbemexInterface
    {
        /// <summary>
        /// the current status returns
        /// </summary>
        protected InterfaceStatus status;
        /// <summary>
        /// initiate a protocol/comms action
        /// </summary>
        /// <param name="request">the request (command and its parameters)</param>
        public abstract void SendRequest(InterfaceRequest request);
        /// <summary>
        /// cleanly close the interface
        /// </summary>
        public abstract void Disconnect();
        /// <summary>
        /// are we ready to accept a command
        /// </summary>
        /// <returns>the current return status</returns>
        public Interface_Returns GetStatus()
        {
            // Reads the field as it now stands, so a caller polling this sees the effect of each
            // change a derived interface makes to status.return_code.
            return status.return_code;
        }

        public Interface_Modes GetMode()
        {
            return status.mode;
        }
        #region Constructors
        /// <summary>
        /// Every interface starts idle with no command and an init return code, so GetStatus and
        /// GetMode never see a null status before the first request.
        /// </summary>
        public PelbemexInterface()
        {
            status = new InterfaceStatus();
        } 
        #endregion Constructors
    }

    /// <summary>
    /// Temperature Range
    /// </summary>
    public struct PelbemexTemperatureRange
    {
        public String RangeName;        // the display text
        public float RangeLow;          // the low part of the range
        public float RangeHigh;         // the high part of the range

        /// <summary>
        /// No check is made that rangelow is below rangehigh; callers must supply them in order.
        /// </summary>
        public PelbemexTemperatureRange(String rangename, float rangelow, float rangehigh)
        {
            RangeName = rangename;
            RangeLow = rangelow;
            RangeHigh = rangehigh;
        }
    }

    /// <summary>
    /// One fixed Temperature Range
    /// </summary>
    public struct PelbemexFixedTemperatureRange
    {
        public String RangeName;                // the display text
        /// <summary>
        /// Sent to the device in place of the display text; two entries must not share a number or
        /// the device cannot tell them apart.
        /// </summary>
        public int RangeNumber;                 // the number equivalent of that range (as used by devices)
        public float RangeLow;                  // the low temperature
        public float RangeHigh;                 // the high temperature
        public float K;                         // the k factor for ratio = 1
        /// <summary>
        /// Nullable because only some fixed ranges carry a V_OTA threshold; null means the range
        /// has none, not zero.
        /// </summary>
        public float? Threshold;                // the threshold value for V_OTA

        /// <summary>
        /// The threshold parameter defaults to null, so existing calls that pass only five
        /// arguments build a range with no threshold.
        /// </summary>
        public PelbemexFixedTemperatureRange(String fixedrangename, int fixedrangenumber, float rangelow, float rangehigh, float k, float? threshold = null)
        {
            RangeName = fixedrangename;
            RangeNumber = fixedrangenumber;
            RangeLow = rangelow;
            RangeHigh = rangehigh;
            K = k;
            Threshold = threshold;
        }
    }

    public struct PelbemexFieldOfView
    {
        public String FOVName;          // the display text
        public int FOVNumber;           // the number equivalent of that FOV (as used by devices)

        public PelbemexFieldOfView(String fovname, int fovnumber)
        {
            FOVName = fovname;
            FOVNumber = fovnumber;
        }
    }

    public struct PelbemexSensorTypeName
    {
        public String SensorTypeName;           // The name displayed to the user
        public int SensorTypeNumber;            // the integer the device requires

        public PelbemexSensorTypeName(String sensortypename, int sensortypenumber)
        {
            SensorTypeName = sensortypename;
            SensorTypeNumber = sensortypenumber;
        }
    }

    /// <summary>
    /// Fibre length
    /// </summary>
    public struct PelbemexFibreLength
    {
        public String FibreLengthName;
        public int FibreLengthNumber;
        /// <summary>
        /// Scales kO for this fibre length, so a wrong value shifts every object temperature
        /// computed from kO.
        /// </summary>
        public float kOMultiplier;

        public PelbemexFibreLength(String fibrelengthname, int fibrelengthnumber, float kOmultiplier)
        {
            FibreLengthName = fibrelengthname;
            FibreLengthNumber = fibrelengthnumber;
            kOMultiplier = kOmultiplier;
        }
    }
}
