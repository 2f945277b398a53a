namespace RalsaRo
{
    /// <summary>
    /// called by InterfaceRequestList.Process when a request has finished
    /// </summary>
    /// <param name="request">the finished request (result and reply filled in)</param>
    public delegate void InterfaceRequestDone(InterfaceRequest request);

    /// <summary>
    /// One Modbus transaction: what to send and what came back
    /// </summary>
    public class InterfaceRequest
    {
        public byte address;                    // slave address
        public Interface_Commands command;      // MB_RD (0x03), MB_WR (0x06) or MB_MW (0x10)
        public ushort register;                 // first register
        public ushort count;                    // number of registers
        public ushort[] data;                   // registers to write (MB_WR/MB_MW), else null
        public ushort[] reply;                  // registers read, filled in on R_MB_OK
        public Interface_Returns result;        // R_MB_INIT until finished
        public InterfaceRequestDone done;       // called when finished (may be null)

        #region Constructors
        public InterfaceRequest(byte address, Interface_Commands command, ushort register, ushort count, ushort[] data, InterfaceRequestDone done)
        {
            this.address = address;
            this.command = command;
            this.register = register;
            this.count = count;
            this.data = data;
            this.done = done;
            reply = null;
            result = Interface_Returns.R_MB_INIT;
        }
        #endregion Constructors
    }
}
