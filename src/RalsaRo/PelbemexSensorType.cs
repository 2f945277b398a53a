/*
 * No values are given, so tUnprog is 0 and each later member is one higher, up to tCI5413 at 25.
 * Inserting a member renumbers every member after it.
 */
namespace RalsaRo
{
    public enum PelbemexSensorType
    {
        tUnprog, 
        tPyroUSB, 
        tPyroCouple, 
        tPyroEpsilon, 
        tPyroCoupleM, 
        tPyroPen, 
        tPM4851, 
        tPM4201, 
        tPyroBus, 
        tPyroUSB7, 
        tExTemp, 
        tPyroUSB2, 
        tPM485, 
        tPM420, 
        tPM4852, 
        tPM4202, 
        tPyroMiniUSB, 
        tPyroMiniBus, 
        tFibreMiniC, 
        tFibreMiniB, 
        tCI5344_66, 
        tPyroUSB814, 
        tPyroUSB2_2, 
        tPyroUSB5, 
        tRSPro, 
        tCI5413
    }
}
