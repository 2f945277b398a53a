namespace RalsaRo
{
    /// <summary>
    /// Primary processing characteristic of signal
    /// </summary>
    public enum ProcessingType
    {
        /// <summary>
        /// Values are implicit, with HoldOff = 0. Keep the order so existing numbers stay valid.
        /// </summary>
        HoldOff, 
        HoldValley, 
        HoldPeak
    }
}
