/*
 * Four enums of explicit integer codes: Interface_Modes runs 0 to 6, Interface_Status 0 to 7,
 * Interface_Returns 0x00 to 0x50, and Interface_Commands holds command bytes. Because every value
 * is written out, reordering members keeps their numbers.
 */
namespace RalsaRo
{
    public enum Interface_Modes
    {
        M_MB_IDLE = 0,  
        M_MB_INIT = 1,  
        M_MB_TX = 2,  
        M_MB_WAIT = 3,  
        M_MB_RX = 4,  
        M_MB_PRO = 5, 
        M_MB_SF  = 6
    }


    public enum Interface_Status
    {
        StatusIdle = 0, 
        StatusBusy = 1, 
        StatusOK = 2, 
        StatusTimeout = 3, 
        StatusMismatch = 4, 
        StatusCRCError = 5, 
        StatusException = 6, 
        StatusUnknown = 7
    };

    public enum Interface_Returns
    {
        /// <summary>
        /// Codes rise in steps of 0x10, so the low four bits are always zero. R_MB_EX is 0x50.
        /// </summary>
        R_MB_INIT  = 0x00, 
        R_MB_OK    = 0x10, 
        R_MB_TO    = 0x20, 
        R_MB_MM    = 0x30, 
        R_MB_CRC   = 0x40, 
        R_MB_EX    = 0x50
    }

    public enum Interface_Commands
    {
        MB_NONE = 0x00, 
        MB_RC = 0x01, 
        MB_RI = 0x02, 
        MB_RD = 0x03, 
        MB_RR = 0x04, 
        MB_WC = 0x05, 
        MB_WR = 0x06, 
        MB_MC = 0x0F, 
        MB_MW = 0x10, 
        MB_MK = 0x16, 
        MB_RW = 0x17, 
        MB_UC = 0x50, 
        /// <summary>
        /// The largest command, 0xAA, still fits in one byte.
        /// </summary>
        MB_UK = 0xAA
    }
}
