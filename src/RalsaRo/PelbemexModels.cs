/*
 * Nine sensor models share PelbemexModbusDevice. Each constructor hands its bus address and the
 * shared request queue to Start, adding the names of any optional registers that model holds, and
 * each overrides OEMName. A model's register list decides which tags and commands it accepts. The
 * tests show a PyroMini rejecting DACB_Lo and WriteDCC2 with ArgumentException.
 */
namespace RalsaRo
{
    // The models: each names itself as the current OEM calls it and the optional registers it
    // holds beyond the common set (see PelbemexModbusDevice.RegisterMap).

    public class PelbemexPyroBus : PelbemexModbusDevice
    {
        public PelbemexPyroBus(byte address, InterfaceRequestList rq) { Start(address, rq); }
        protected override string OEMName { get { return OEM_Info.OEM.PyroBus; } }
    }

    public class PelbemexPyroMini : PelbemexModbusDevice
    {
        public PelbemexPyroMini(byte address, InterfaceRequestList rq) { Start(address, rq); }
        protected override string OEMName { get { return OEM_Info.OEM.PyroMini; } }
    }

    public class PelbemexPyroMiniBus : PelbemexModbusDevice
    {
        public PelbemexPyroMiniBus(byte address, InterfaceRequestList rq) { Start(address, rq); }
        protected override string OEMName { get { return OEM_Info.OEM.PyroMiniBus; } }
    }

    public class PelbemexFibreMini : PelbemexModbusDevice
    {
        /// <summary>
        /// Among these models, only FibreMini passes FibreLength to Start.
        /// </summary>
        public PelbemexFibreMini(byte address, InterfaceRequestList rq) { Start(address, rq, "FibreLength"); }
        protected override string OEMName { get { return OEM_Info.OEM.FibreMini; } }
    }

    public class PelbemexExTemp : PelbemexModbusDevice
    {
        public PelbemexExTemp(byte address, InterfaceRequestList rq) { Start(address, rq); }
        protected override string OEMName { get { return OEM_Info.OEM.ExTemp; } }
    }

    public class PelbemexPyroUSB : PelbemexModbusDevice
    {
        /// <summary>
        /// Adds output channel B's DAC calibration pair to the channel A registers that every model
        /// reads.
        /// </summary>
        public PelbemexPyroUSB(byte address, InterfaceRequestList rq) { Start(address, rq, "DACB_Lo", "DACB_Hi"); }
        protected override string OEMName { get { return OEM_Info.OEM.PyroUSB; } }
    }

    public class PelbemexRSPro : PelbemexModbusDevice
    {
        public PelbemexRSPro(byte address, InterfaceRequestList rq) { Start(address, rq); }
        protected override string OEMName { get { return "RS Pro"; } }    // no OEM name: the row text SensorList gives it
    }

    public class PelbemexCI5344_Digi : PelbemexModbusDevice
    {
        /// <summary>
        /// Holds DAC pairs for channels B and C; the tests write channel C through WriteDCC3 on
        /// this model.
        /// </summary>
        public PelbemexCI5344_Digi(byte address, InterfaceRequestList rq) { Start(address, rq, "DACB_Lo", "DACB_Hi", "DACC_Lo", "DACC_Hi"); }
        protected override string OEMName { get { return OEM_Info.OEM.CI5344_Digi; } }
    }

    public class PelbemexPyroNFC : PelbemexModbusDevice
    {
        public PelbemexPyroNFC(InterfaceRequestList rq) { Start(1, rq); }    // one sensor at a reader, address 1
        protected override string OEMName { get { return OEM_Info.OEM.PyroNFC; } }
    }
}
