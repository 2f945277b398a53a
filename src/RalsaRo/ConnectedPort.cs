using System.Collections.Generic;

namespace RalsaRo
{
    /// <summary>
    /// An open port with its interface, request queue and devices
    /// </summary>
    public class ConnectedPort
    {
        public string description;                  // the port's description
        public string comport;                      // the port name (or FTDI serial number)
        public PelbemexInterface port_interface;    // the comms interface on the port
        public InterfaceRequestList request_list;   // the queue of requests on the port
        public bool connected;                      // false once disconnected
        public List<ConnectedDevice> devices;       // the devices on the port

        #region Constructors
        public ConnectedPort(string description, string comport, PelbemexInterface port_interface, InterfaceRequestList request_list, bool connected)
        {
            this.description = description;
            this.comport = comport;
            this.port_interface = port_interface;
            this.request_list = request_list;
            this.connected = connected;
            devices = new List<ConnectedDevice>();
        }
        #endregion Constructors

        /// <summary>
        /// add a device to the port
        /// </summary>
        public void AddDevice(ConnectedDevice device)
        {
            devices.Add(device);
        }

        /// <summary>
        /// close the port's interface
        /// </summary>
        public void Disconnect()
        {
            port_interface.Disconnect();
            connected = false;
        }
    }
}
