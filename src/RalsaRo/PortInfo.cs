namespace RalsaRo
{
    /// <summary>
    /// A port the user can choose
    /// </summary>
    public class PortInfo
    {
        public string description;      // the port's description
        public string comport;          // the port name (or FTDI serial number)

        #region Constructors
        public PortInfo(string description, string comport)
        {
            this.description = description;
            this.comport = comport;
        }
        #endregion Constructors
    }
}
