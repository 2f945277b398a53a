namespace PelbeDex
{
    /// <summary>
    /// The temperature unit shown to the user. Devices report and take °C; Format turns a device
    /// value into the shown unit and DeFormat turns a shown value back into °C.
    /// </summary>
    public class Units
    {
        private bool _fahrenheit;

        public Units(bool fahrenheit)
        {
            _fahrenheit = fahrenheit;
        }

        public string UnitString()
        {
            if (_fahrenheit)
                return "°F";
            return "°C";
        }

        /// <summary>
        /// A temperature in °C to the shown unit. For example, 100 gives 212 in °F.
        /// </summary>
        public float Format(float t)
        {
            if (_fahrenheit)
                return t * 1.8f + 32.0f;
            return t;
        }

        /// <summary>
        /// A temperature difference in °C to the shown unit: scaled only, no offset. For example,
        /// a span of 100 gives 180 in °F.
        /// </summary>
        public float FormatDiff(float d)
        {
            if (_fahrenheit)
                return d * 1.8f;
            return d;
        }

        /// <summary>
        /// A temperature in the shown unit back to °C, the inverse of Format.
        /// </summary>
        public float DeFormat(float t)
        {
            if (_fahrenheit)
                return (t - 32.0f) / 1.8f;
            return t;
        }
    }
}
