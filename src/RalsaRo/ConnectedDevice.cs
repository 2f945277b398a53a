namespace RalsaRo
{
    /// <summary>
    /// A device on a port, with the name it is shown under
    /// </summary>
    public class ConnectedDevice
    {
        public string name;                     // the model name shown to the user
        public GenericModbusDevice device;      // the device object
        public byte address;                    // its slave address

        #region Constructors
        public ConnectedDevice(string name, GenericModbusDevice device, byte address)
        {
            this.name = name;
            this.device = device;
            this.address = address;
        }
        #endregion Constructors
    }
}
