/*
 * PageListItem numbers pages 0 to 19 and adds navigation values outside that range.
 */
namespace PelbeDex
{
    public enum PageListItem
    {
        /// <summary>
        /// Each Finish member is its plain counterpart pushed 1000 further from zero:
        /// P_FinishPrevious is -1001 against P_Previous at -1.
        /// </summary>
        P_FinishBackThree = -1003, 
        P_FinishBackTwo = -1002,
        P_FinishPrevious = -1001,  
        P_BackThree = -3,  
        P_BackTwo = -2,
        P_Previous = -1,  
        P_Temperature = 0,
        P_Emissivity = 1,
        P_4to20mA = 2,
        P_Processing = 3,
        P_Graph = 4,
        P_DCC = 5,
        P_Calibration = 6,
        P_VoltageCompensation = 7,
        P_TempDetailed = 8,
        P_Settings = 9,
        P_Unlock = 10,
        P_Password = 11,
        P_DCC_Calibration1 = 12,
        P_DCC_Calibration2 = 13,
        P_SerialNo_FOV = 14,
        P_DataLogging = 15,
        P_CalibrationSettings = 16,
        P_ModbusAddress = 17,
        P_CalibrationSequence = 18,
        P_FilterThreshold = 19,
        /// <summary>
        /// Starts at 1000 so it cannot clash with page numbers 0 to 19.
        /// </summary>
        P_FinishNext = 1000,  
        P_SkipToNext = 1001
    }
}
