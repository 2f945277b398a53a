/*
 * Records device readings to a CSV file, one row per sample. Each LogParameter turns one value
 * into a column name, a units string and a formatted value. DataLogging keeps the parameters in
 * order and writes a title and date block, a header line of names, a units line and then the data
 * rows. One timer re-arms itself each tick and fires near the half-second mark of each clock
 * second. On a tick it either starts a primed log once its start time has passed, or, while
 * logging, writes a row every _SamplePeriod ticks until _NoOfSamples rows are written. Parameters
 * should be added before logging starts, because the header is written only once, at the start.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Timers;

namespace PelbeDex
{
    /// <summary>
    /// Base class for one log column. A parameter's name, units and value go into the same column
    /// position in the header, units and data lines, so they must line up.
    /// </summary>
    public abstract class LogParameter
    {
        protected String _name;

        public LogParameter(String name)
        {
            _name = name;
        }

        public abstract String GetNameString();

        public abstract String GetUnitsString();

        /// <summary>
        /// Called once per logged row, so implementations may read the device here.
        /// </summary>
        public abstract String GetValueString();
    }

    /// <summary>
    /// Reads one float from a device by tag and formats it, using either a Units object or a fixed
    /// units string.
    /// </summary>
    public class FloatLogParameter : LogParameter
    {
        protected String _format;
        protected RalsaRo.GenericModbusDevice _device;
        protected String _tag;
        /// <summary>
        /// With _showmax false, readings outside the range from _minvalue to _maxvalue become High
        /// or Low; with it true, they are clamped to the nearest bound and formatted.
        /// </summary>
        protected float _minvalue;
        protected float _maxvalue;
        protected bool _showmax;
        protected Units _units;
        protected bool _differential;
        protected String _valuestring;
        protected String _unitsstring;

        /// <summary>
        /// Units-object form: the units text comes from _units.UnitString(), and values pass
        /// through Format or FormatDiff. The device is read once here already.
        /// </summary>
        public FloatLogParameter(String name, String format, RalsaRo.GenericModbusDevice device, String tag, float minvalue, float maxvalue, bool showmax, Units units, bool differential)
            : base(name)
        {
            _format = format;
            _device = device;
            _tag = tag;
            _minvalue = minvalue;
            _maxvalue = maxvalue;
            _showmax = showmax;
            _units = units;
            _unitsstring = null;
            _differential = differential;
            SetValueString();
        }

        /// <summary>
        /// Fixed-text form: _units is null, so values get range handling only and no unit
        /// conversion.
        /// </summary>
        public FloatLogParameter(String name, String format, RalsaRo.GenericModbusDevice device, String tag, float minvalue, float maxvalue, bool showmax, String unitsstring, bool differential)
            : base(name)
        {
            _format = format;
            _device = device;
            _tag = tag;
            _minvalue = minvalue;
            _maxvalue = maxvalue;
            _showmax = showmax;
            _units = null;
            _unitsstring = unitsstring;
            _differential = differential;
            SetValueString();
        }

        public override String GetNameString()
        {
            return _name;
        }

        public override String GetUnitsString()
        {
            // A non-null units string takes priority over a Units object; with neither, the units
            // cell is empty.
            if (_unitsstring != null)
                return _unitsstring;
            if (_units != null)
                return _units.UnitString();
            return "";
        }

        public override String GetValueString()
        {
            // Reads the device afresh on every call; _valuestring only holds the last result.
            SetValueString();
            return _valuestring;
        }

        protected void SetValueString()
        {
            try
            {
                // The returned object is unboxed straight to float, so a null result throws
                // NullReferenceException and is caught below.
                float temp = (float)_device.Get(_tag);
                if (float.IsNaN(temp)) //NaN check
                {
                    // NaN gives five dashes, a NullReferenceException gives four and an
                    // ArgumentException gives four question marks, so the three cases can be told
                    // apart in the file.
                    _valuestring = "-----";
                }
                else if (!_showmax && (temp > _maxvalue))
                {
                    // Example with min 0 and max 100: a reading of 120 gives High when _showmax is
                    // false, and with _showmax true it is clamped to 100.
                    _valuestring = "High";
                }
                else if (!_showmax && (temp < _minvalue))
                {
                    _valuestring = "Low";
                }
                else
                {
                    if (_showmax && (temp > _maxvalue))
                    {
                        temp = _maxvalue;
                    }
                    else if (_showmax && (temp < _minvalue))
                    {
                        temp = _minvalue;
                    }
                    if (_units != null && !_differential)
                    {
                        temp = _units.Format(temp);
                    }
                    else if (_units != null && _differential)
                    {
                        temp = _units.FormatDiff(temp);
                    }
                    // _format is a composite format string; for example, "{0:F1}" turns 23.456
                    // into 23.5.
                    _valuestring = String.Format(_format, temp);
                }
            }
            catch (ArgumentException)       //sensor type might be set to a temperature (OEMPYRO)
            {
                _valuestring = "????";
            }
            catch (NullReferenceException) { _valuestring = "----"; } //invalid response from sensor
        }
    }

    public class DataLogging
    {
        /// <summary>
        /// Row limit. At zero or below, logging has no limit, because Log stops only when the count
        /// reaches a positive limit.
        /// </summary>
        public int _NoOfSamples;
        /// <summary>
        /// Number of ticks between rows. It must be at least 1, because _Timeout takes _LoopCount
        /// modulo this value.
        /// </summary>
        public int _SamplePeriod;

        protected bool _Logging;
        /// <summary>
        /// When primed and not logging, the first tick after _datetime starts logging with the
        /// stored file name, title, sample count and period.
        /// </summary>
        public bool _daPrimed;
        public DateTime _datetime;
        protected String _Title;
        public String _FileName;
        protected int _LoopCount;
        protected int _SampleCount;
        protected List<LogParameter> _ParameterList;
        protected Timer _timer;

        public DataLogging()
        {
            _NoOfSamples = 60;
            _LoopCount = 0;
            _SamplePeriod = 1;
            _Logging = false;
            // The folder name is read from OEM.ProgramName here, so the brand must be set before a
            // logger is constructed. The folder is created under the user's personal folder if it
            // is missing.
            String folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + OEM_Info.OEM.ProgramName + " log files";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // The default name is stamped to the minute, so two loggers made in the same minute
            // share a file. CreateLogFile then appends a new block to it rather than overwriting
            // it.
            _FileName = folderPath + "\\" + DateTime.Now.ToString("dd-MM-yyyy HH-mm") + ".csv";
            _Title = null;
            _datetime = DateTime.Now;
            _ParameterList = new List<LogParameter>();
            _daPrimed = false;

            // Example: a logger made at 12:00:00.300 gets a first interval of 1200 ms, so its
            // first tick lands near 12:00:01.500.
            _timer = new Timer(1500 - DateTime.Now.Millisecond);
            _timer.Elapsed += new ElapsedEventHandler(_Timeout);
            _timer.AutoReset = false;
            _timer.Enabled = true;
        }

        protected void _Timeout(object sender, ElapsedEventArgs e)
        {
            if (_Logging)
            {
                // Example with _SamplePeriod 5: _LoopCount runs 1, 2, 3, 4, 0, so a row is written
                // every fifth tick, about every five seconds.
                _LoopCount = (_LoopCount + 1) % _SamplePeriod;
                if (_LoopCount == 0)
                {
                    Log();
                }
            }
            else
            {
                // The flag is cleared after starting, so the priming fires only once.
                if (_daPrimed == true && DateTime.Now > _datetime)
                {
                    StartLogging();
                    _daPrimed = false;
                }
            }
            
            // With AutoReset false the timer stops after each tick. Assigning Interval to a timer
            // that was enabled before starts it again, which keeps the tick loop going and re-aims
            // it at the next half-second mark.
            _timer.Interval = 1500 - DateTime.Now.Millisecond;

        }

        public bool IsLogging()
        {
            return _Logging;
        }

        public int StartLogging()
        {
            return StartLogging(_FileName, _Title, _NoOfSamples, _SamplePeriod);
        }
        public int StartLogging(String FileName, String FileTitle, int NoOfSamples, int SamplePeriod)
        {
            // Returns 0 on success and 2 when the file cannot be written. Sampling starts only
            // after the file block has been written.
            int res = CreateLogFile(FileName, FileTitle);
            if (res == 0)
            {
                res = StartSampling(NoOfSamples, SamplePeriod);
            }
            return res;
        }

        public int CreateLogFile(String FileName, String FileTitle)
        {
            _FileName = FileName;
            _Title = FileTitle;

            String title;
            if (_Title != null)
            {
                title = _Title;
            }
            else
            {
                title = "";
            }
            String date = "Date:," + DateTime.Now.ToString("dd/MM/yyyy");
            try
            {
                // A new file gets a UTF-8 preamble from WriteAllLines. An existing file gets
                // another title and date block appended, so one file can hold several runs.
                if (!File.Exists(_FileName))
                {
                    File.WriteAllLines(_FileName, new string[] { title, date, "" }, Encoding.UTF8);
                }
                else
                {
                    File.AppendAllLines(_FileName, new string[] { title, date, "" });
                }
            }
            catch (Exception)
            {
                return 2;
            }
            // The counters are reset only here, so calling StartSampling without CreateLogFile
            // continues the previous sample numbering.
            _SampleCount = 0;
            _LoopCount = 0;
            return 0;
        }
        public int StartSampling(int NoOfSamples, int SamplePeriod)
        {
            _NoOfSamples = NoOfSamples;
            _SamplePeriod = SamplePeriod;
            _Logging = true;
            Header();
            // Row 0 is written at once, so the first sample is taken at the start time rather than
            // on the first tick.
            Log();

            _timer.Interval = 1500 - DateTime.Now.Millisecond;
            return 0;
        }

        public void FinishLogging()
        {
            _Logging = false;
            try
            {
                // The end marker sits in the third column, after the Time and Sample No. columns.
                if (File.Exists(_FileName))
                {
                    File.AppendAllLines(_FileName, new string[] { ",,ooOoo" }, Encoding.UTF8);
                }
            }
            catch (Exception)
            { }
        }

        public void AddParameter(LogParameter param)
        {
            _ParameterList.Add(param);
        }

        public void ClearParameterList()
        {
            _ParameterList.Clear();
        }

        public void Log()
        {
            String line;
            // Row layout: the time, the sample number, then one cell per parameter in list order,
            // each followed by a comma. For example, one parameter gives 12:00:01,0,23.5,
            line = DateTime.Now.ToString("HH:mm:ss") + "," + _SampleCount.ToString() + ",";

            foreach (LogParameter param in _ParameterList)
            {
                line += param.GetValueString() + ",";
            }
            try
            {
                // Write errors are ignored but the sample count still advances, so a failed row
                // leaves a gap in the sample numbers.
                File.AppendAllLines(_FileName, new String[] { line }, Encoding.UTF8);
            }
            catch (Exception)
            { }

            _SampleCount++;
            // With _NoOfSamples at 60, rows 0 to 59 are written, and the call that writes row 59
            // ends logging.
            if (_SampleCount >= _NoOfSamples && _NoOfSamples > 0)
            {
                FinishLogging();
            }
        }
        /// <summary>
        /// Writes the text as its own line. Returns 0 on success and 1 on any write error.
        /// </summary>
        public int LogText(String Text)
        {
            try
            {
                File.AppendAllLines(_FileName, new String[] { Text }, Encoding.UTF8);
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
        public int Header()
        {
            String headerline = "Time,Sample No.,";
            String unitsline;

            foreach (LogParameter param in _ParameterList)
            {
                headerline += param.GetNameString() + ",";
            }

            // The two leading empty cells place each unit under its parameter name, past the Time
            // and Sample No. columns.
            unitsline = ",,";
            foreach (LogParameter param in _ParameterList)
            {
                unitsline += param.GetUnitsString() + ",";
            }

            try
            {
                File.AppendAllLines(_FileName, new String[] { headerline, unitsline }, Encoding.UTF8);
            }
            catch (Exception)
            { return 1; }
            return 0;
        }
        /// <summary>
        /// The title takes effect only through the next StartLogging() or CreateLogFile call; a
        /// block already written keeps its title.
        /// </summary>
        public void SetTitle(String title)
        {
            _Title = title;
        }
    }
}
