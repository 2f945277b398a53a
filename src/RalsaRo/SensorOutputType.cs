/*
 * Values are implicit: Output4to20mA is 0 and Output0to5V is 7.
 */
namespace RalsaRo
{
    public enum SensorOutputType
    {
        Output4to20mA, 
        Output0to50mV, 
        OutputTypeT_0to25mV, 
        OutputTypeJ_0to25mV, 
        OutputTypeK_0to25mV, 
        OutputTypeK_0to50mV, 
        Output0to10V, 
        Output0to5V
    }
}
