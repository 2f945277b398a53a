/*
 * Drives a real MainForm through reflection: private handlers are invoked by name, private fields
 * are read by name, and the form's message loop is pumped until a condition holds. App shows the
 * form and installs UIContext so posted callbacks run on the test thread. It also records and
 * closes message boxes from a timer. Tests add a sensor, open a page, fill its controls and press
 * Apply. They then assert on the request lines logged by StandInSensor, the messages collected and
 * the pages left open. CalibrationRecorder is steered through its static _FileName field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalsaRo;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PelbeDex.Tests
{
    // OEM is one static table (see OEMTests): the collection runs after the others, alone.
    [CollectionDefinition("OEM", DisableParallelization = true)]
    public class OEMCollection
    {
    }

    // The program as a user drives it: a real MainForm, its SensorList and pages, the stand-in on a pty.
    [Collection("OEM")]
    public class StartTests
    {
        /// <summary>
        /// Applying with no row selected must only complain. Selecting PyroMini must list it with
        /// the reading the sensor returns.
        /// </summary>
        [Fact]
        public void AddSensor_ListsTheNewSensorWithItsTemperature()
        {
            using (StandInSensor sensor = new StandInSensor())
            using (App p = new App(sensor.Port))
            {
                Form list = p.OpenSensorList();
                Call(list, "ApplyButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Add sensor: Select a sensor" }, p.Messages);
                Assert.Empty(p.Devices);

                p.Add(list, OEM_Info.OEM.PyroMini);
                ListBox lines = (ListBox)Get(p.Form, "DeviceList");
                // The second argument shows the actual line when the wait times out.
                Assert.True(Pump(() => (string)lines.Items[0] == OEM_Info.OEM.PyroMini + " (1):  23.5°C"), (string)lines.Items[0]);
                // Still only the first message: adding the sensor raised none.
                Assert.Single(p.Messages);
            }
        }

        /// <summary>
        /// No StandInSensor here, so nothing ever answers on the pty.
        /// </summary>
        [Fact]
        public void AddSensor_WithNothingOnThePort_SaysNotRespondingAndAddsNothing()
        {
            using (PtyPair pair = new PtyPair())
            using (App p = new App(pair.ProgramEnd))
            {
                Form list = p.OpenSensorList();
                Select(list, OEM_Info.OEM.PyroMini);
                Call(list, "ApplyButton_Click", null, EventArgs.Empty);

                Assert.True(Pump(() => p.Messages.Length > 0));
                Assert.Equal(new[] { OEM_Info.OEM.ProgramName + ": Device is not responding!" }, p.Messages);
                Assert.Empty(p.Devices);
                // The form keeps no port after the failure.
                Assert.Null(Get(p.Form, "_ports"));
            }
        }

        [Fact]
        public void Output420Page_WritesTheNewRangeToAnExTemp()
        {
            // This sensor is at address 125, which appears in the logged request below.
            using (StandInSensor sensor = new StandInSensor(125))
            using (App p = new App(sensor.Port))
            {
                p.Add(p.OpenSensorList(), OEM_Info.OEM.ExTemp);
                // The 4-20 mA page is reached from Settings, so it is stacked on top of it.
                p.Form.ChangePage(PageListItem.P_Settings);
                Call(p.Page, "OutputButton_Click", null, EventArgs.Empty);
                MiddleClass page = p.Page;
                Assert.IsType<Panel_4to20mA>(page);

                ComboBox ranges = (ComboBox)Get(page, "TempRangeCombo");
                ranges.SelectedIndex = ranges.Items.Count - 1;    // Custom
                ((TextBox)Get(page, "TempLoText")).Text = "100.0";
                ((TextBox)Get(page, "TempHiText")).Text = "900.0";
                Call(page, "ApplyButton_Click", null, EventArgs.Empty);
                // Enter while that write is pending starts no second one.
                Call(page, "Panel_4to20mA_KeyPress", page, new KeyPressEventArgs('\r'));

                // Apply closes the output page and returns to Settings, leaving one page on the
                // stack.
                Assert.True(Pump(() => p.Page is Panel_Settings && p.Pages.Count == 1));
                // 100f = 0x42C80000, 900f = 0x44610000
                Assert.True(Pump(() => sensor.Lines.Contains("address 125 fn 10 reg 40 count 4 -> wrote [17096, 0, 17505, 0]")), String.Join("\n", sensor.Lines));
                // Exactly one write: the Enter key during the pending write added none.
                Assert.Single(sensor.Lines, l => l.Contains(" fn 10 "));
                Assert.Empty(p.Messages);
            }
        }

        [Fact]
        public void Output420Page_BeforeTheRangesAreRead_HidesTheRangeDropdown()
        {
            // never polled: T_Low reads null, the legacy branch
            PelbemexExTemp device = new PelbemexExTemp(125, new InterfaceRequestList(new Modbus("/tmp/pelbedex-no-such-port", 1200, System.IO.Ports.Parity.Odd, System.IO.Ports.StopBits.One, 8, true, false)));
            using (Panel_4to20mA page = new Panel_4to20mA(device, null, new Units(false)))
            {
                Assert.False(((ComboBox)Get(page, "TempRangeCombo")).Visible);
                Assert.False(((Label)Get(page, "TempRangeLabel")).Visible);
            }
        }

        [Fact]
        public void Output420Page_AfterAWriteError_LeavesApplyEnabledForARetry()
        {
            // A successful write is never expected here, so the sensor is stopped just before
            // Apply.
            using (StandInSensor sensor = new StandInSensor(125))
            using (App p = new App(sensor.Port))
            {
                p.Add(p.OpenSensorList(), OEM_Info.OEM.ExTemp);
                p.Form.ChangePage(PageListItem.P_Settings);
                Call(p.Page, "OutputButton_Click", null, EventArgs.Empty);
                MiddleClass page = p.Page;
                ((ComboBox)Get(page, "TempRangeCombo")).SelectedIndex = 0;
                sensor.Stop();

                Call(page, "ApplyButton_Click", null, EventArgs.Empty);
                // The error message gets a longer wait than the default 10 seconds.
                Assert.True(Pump(() => p.Messages.Contains("4-20mA Output: Error writing parameters"), 20000), String.Join("\n", p.Messages));
                // Apply stays enabled, so the user can press it again.
                Assert.True(((Control)Get(page, "ApplyButton")).Enabled);
            }
        }

        [Fact]
        public void DACPage_WritesDACAAndRecordsTheCalibration()
        {
            // A file of its own: a same-minute file left by an earlier run would be added to.
            FieldInfo recorder = typeof(MainForm).Assembly.GetType("PelbeDex.CalibrationRecorder").GetField("_FileName", BindingFlags.NonPublic | BindingFlags.Static);
            string file = Path.Combine(Path.GetTempPath(), "pelbedex-cal-" + Guid.NewGuid() + ".csv");
            // The finally block deletes the file and sets the field back to null, so later tests
            // choose their own file.
            recorder.SetValue(null, file);
            try
            {
                using (StandInSensor sensor = new StandInSensor())
                using (App p = new App(sensor.Port))
                {
                    p.Add(p.OpenSensorList(), OEM_Info.OEM.PyroMini);
                    Call(p.Form, "DACButton_Click", null, EventArgs.Empty);
                    MiddleClass page = p.Page;
                    ((TextBox)Get(page, "DACLoText")).Text = "0.25";
                    ((TextBox)Get(page, "DACHiText")).Text = "0.75";
                    Call(page, "ApplyButton_Click", null, EventArgs.Empty);
                    Timer timer = (Timer)Get(page, "timer1");
                    // The timer runs while the write is in progress and stops once it ends.
                    Assert.True(timer.Enabled);
                    Assert.True(Pump(() => !timer.Enabled));

                    // 0.25f = 0x3E800000, 0.75f = 0x3F400000
                    Assert.True(Pump(() => sensor.Lines.Contains("address 1 fn 10 reg 48 count 4 -> wrote [16000, 0, 16192, 0]")), String.Join("\n", sensor.Lines));
                    // The field is unchanged: the file was empty, so no header clash made the
                    // recorder switch files.
                    Assert.Equal(file, recorder.GetValue(null));
                    string[] lines = File.ReadAllLines(file);
                    Assert.Contains("SerialNo,SenType,DACA_Lo,DACA_Hi,kO,kA", lines);
                    // The last row holds the serial number, type and kO, kA as read from the
                    // sensor, plus the DAC values just written.
                    Assert.Equal("123456,17,0.25,0.75,1.2,1.2", lines.Last());
                    Assert.Empty(p.Messages);

                    // Equal meter readings give no calibration; the output goes back to Normal.
                    p.Readings.Enqueue("12");
                    p.Readings.Enqueue("12");
                    Call(page, "Calibrate", page, EventArgs.Empty);
                    Assert.Equal(new[] { "DAC Calibration: Invalid DAC readings!" }, p.Messages);
                    Func<string[]> modes = () => sensor.Lines.Where(l => l.Contains(" fn 10 reg 17 ")).ToArray();
                    // Three mode writes to register 17 are expected, the last being the one that
                    // restores the output.
                    Assert.True(Pump(() => modes().Length == 3), String.Join("\n", sensor.Lines));
                    Assert.EndsWith("wrote [16]", modes()[2]);
                    // A failed calibration writes no new DAC values.
                    Assert.Single(sensor.Lines, l => l.Contains(" reg 48 "));

                    // Fix on a sensor with channel A alone adjusts A: 0.25 - 0.0257 * 0.5 / 4.9908 = 0.247425
                    Call(page, "FixButton_Click", page, EventArgs.Empty);
                    Assert.True(Pump(() => !timer.Enabled));
                    // The tolerance of four decimal places absorbs float rounding in the computed
                    // value.
                    Assert.Equal(0.247425f, (float)p.Devices[0].device.Get("DACA_Lo"), 4);
                    Assert.Single(p.Messages);
                }
            }
            finally
            {
                File.Delete(file);
                recorder.SetValue(null, null);
            }
        }

        [Fact]
        public void CalibrationRecord_WithAnotherHeaderInTheFile_StartsANewFileWithItsHeader()
        {
            Type recorder = typeof(MainForm).Assembly.GetType("PelbeDex.CalibrationRecorder");
            FieldInfo name = recorder.GetField("_FileName", BindingFlags.NonPublic | BindingFlags.Static);
            // The folder and file name built here match the recorder's own pattern, so a record
            // made this minute would land in the same file.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + OEM_Info.OEM.ProgramName + " calibration files";
            string other = folder + "\\" + DateTime.Now.ToString("dd-MM-yyyy HH-mm") + ".csv";    // a file of this minute
            Directory.CreateDirectory(folder);
            // A header with DACB columns differs from the one a PyroMini record uses.
            File.WriteAllLines(other, new[] { "SerialNo,SenType,DACA_Lo,DACA_Hi,DACB_Lo,DACB_Hi,kO,kA", "1,17,0.2,0.9,0.2,0.9,1.2,1.2" });
            name.SetValue(null, other);
            try
            {
                PelbemexPyroMini device = new PelbemexPyroMini(1, new InterfaceRequestList(new Modbus("/tmp/pelbedex-no-such-port", 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false)));
                // The device was never polled, so every field in the record is empty.
                recorder.GetMethod("SaveRecord").Invoke(null, new object[] { device });

                // The header mismatch made the recorder choose another file instead of adding to
                // this one.
                Assert.NotEqual(other, name.GetValue(null));
                // The old file still has only its two lines.
                Assert.Equal(2, File.ReadAllLines(other).Length);
                string[] lines = File.ReadAllLines((string)name.GetValue(null));
                // Date and time lines are cut to their prefix because their values change with the
                // clock.
                Assert.Equal(new[] { "Date:,", "Time:,", ",", "SerialNo,SenType,DACA_Lo,DACA_Hi,kO,kA", ",,,,," }, lines.Select(l => l.StartsWith("Date:,") || l.StartsWith("Time:,") ? l.Substring(0, 6) : l));
            }
            finally
            {
                File.Delete(other);
                // The recorder may not have made a file if the call threw, so delete only a name
                // it holds.
                if (name.GetValue(null) != null)
                    File.Delete((string)name.GetValue(null));
                name.SetValue(null, null);
            }
        }

        [Fact]
        public void SerialNoPage_WritesSerialNumberTypeAndFOVThenFinishes()
        {
            // Covers an invalid serial number first, then a valid write that closes the page.
            using (StandInSensor sensor = new StandInSensor())
            using (App p = new App(sensor.Port))
            {
                p.Add(p.OpenSensorList(), OEM_Info.OEM.PyroMini);
                Call(p.Form, "SerialNoButton_Click", null, EventArgs.Empty);
                MiddleClass page = p.Page;
                ((TextBox)Get(page, "SerialNoText")).Text = "abc";
                Call(page, "ApplyButton_Click", null, EventArgs.Empty);
                Assert.True(Pump(() => p.Messages.Length == 1));
                // The bad input gives one message, and the page stays open.
                Assert.Equal("Serial No. and FOV: 'abc' is not a valid serial number", p.Messages[0]);

                ((TextBox)Get(page, "SerialNoText")).Text = "654321";
                ((ComboBox)Get(page, "FOVCombo")).SelectedIndex = 2;    // 30:1
                Call(page, "ApplyButton_Click", null, EventArgs.Empty);

                // A successful Apply closes the page and leaves no pages open.
                Assert.True(Pump(() => p.Pages.Count == 0));
                Func<string[]> writes = () => sensor.Lines.Where(l => l.Contains(" fn 10 ")).ToArray();
                // This result is ignored; the Assert.Equal that follows reports any mismatch in
                // full.
                Pump(() => writes().Length >= 4);
                // 654321 is 9 * 65536 + 64497, so the serial number goes high word first after
                // type 17 and FOV index 2.
                Assert.Equal(new[]
                {
                    "address 1 fn 10 reg 21 count 4 -> wrote [17, 2, 9, 64497]",        // type as read (PyroMini Bus), FOV 30:1, 654321
                    "address 1 fn 10 reg 28 count 1 -> wrote [1]",                      // then the range as read: 0 to 1000°C,
                    "address 1 fn 10 reg 40 count 4 -> wrote [0, 0, 17530, 0]",         // its 4-20 mA range,
                    "address 1 fn 10 reg 64 count 4 -> wrote [16281, 39322, 16281, 39322]"  // kO = kA = 1.2
                }, writes());
                Assert.Single(p.Messages);
            }
        }

        // A sensor that answers no list of sensor types.
        private class NoTypesPyroMini : PelbemexPyroMini
        {
            /// <summary>
            /// Built at address 1, the address the StandInSensor requests below use.
            /// </summary>
            public NoTypesPyroMini(InterfaceRequestList list) : base(1, list)
            {
            }

            public override object Command(string name, params object[] args)
            {
                // This one command fails as it would on a sensor without the list; every other
                // command passes to the base class.
                if (name == "GetSensorTypes")
                    throw new ArgumentException("Sensor types not supported");
                return base.Command(name, args);
            }
        }

        [Fact]
        public void SerialNoPage_WithoutSensorTypes_WritesTheTypeTheSensorReports()
        {
            using (StandInSensor sensor = new StandInSensor())
            {
                // No MainForm here. The test owns the port and disconnects it in finally.
                Modbus port = new Modbus(sensor.Port, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                try
                {
                    InterfaceRequestList list = new InterfaceRequestList(port);
                    NoTypesPyroMini device = new NoTypesPyroMini(list);
                    // Nothing else drives the request list, so each pump step calls Process once
                    // before testing the condition.
                    Func<Func<bool>, bool> run = until => Pump(() => { list.Process(); return until(); });
                    // The page is built only after a full poll, so the type it writes has been
                    // read.
                    Assert.True(run(() => device.Get("RangeMax") != null));
                    using (Panel_SerialNo_FOV page = new Panel_SerialNo_FOV(device, null))
                    {
                        // With no type list, the page hides the type dropdown.
                        Assert.False(((ComboBox)Get(page, "SensorTypeCombo")).Visible);
                        ((TextBox)Get(page, "SerialNoText")).Text = "654321";
                        Call(page, "ApplyButton_Click", null, EventArgs.Empty);
                        Assert.True(run(() => sensor.Lines.Any(l => l.Contains(" fn 10 "))));
                        // Type 17 and FOV 1 come from the sensor's reported values, followed by
                        // the same serial words as before.
                        Assert.Equal("address 1 fn 10 reg 21 count 4 -> wrote [17, 1, 9, 64497]", sensor.Lines.First(l => l.Contains(" fn 10 ")));
                    }
                }
                finally
                {
                    port.Disconnect();
                }
            }
        }

        [Fact]
        public void DataLogging_StartsThenFinishesACsvOfTemperatures()
        {
            using (StandInSensor sensor = new StandInSensor())
            using (App p = new App(sensor.Port))
            {
                p.Add(p.OpenSensorList(), OEM_Info.OEM.PyroMini);
                // Opening the data logging page starts a log. Opening it again below ends it.
                p.Form.ChangePage(PageListItem.P_DataLogging);
                Assert.True(Pump(() => p.Messages.Length == 1));
                // The file name is read from the logging object, so the messages can be compared
                // exactly.
                string file = ((DataLogging)Get(p.Form, "_logging"))._FileName;
                try
                {
                    Assert.Equal(OEM_Info.OEM.ProgramName + ": Data logging to " + file, p.Messages[0]);
                    // Always false: this only runs the UI for three seconds so samples accumulate.
                    Pump(() => false, 3000);
                    p.Form.ChangePage(PageListItem.P_DataLogging);
                    Assert.True(Pump(() => p.Messages.Length == 2));
                    Assert.Equal(OEM_Info.OEM.ProgramName + ": Data logging finished: " + file, p.Messages[1]);

                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal(new[] { "", "Date:," + DateTime.Now.ToString("dd/MM/yyyy"), "", "Time,Sample No.,Temperature,", ",,°C," }, lines.Take(5));
                    // Skips the five header lines and drops the closing ",,ooOoo" line.
                    string[] samples = lines.Skip(5).Take(lines.Length - 6).ToArray();
                    // Three seconds gives a sample count that may vary, so a range is accepted.
                    Assert.InRange(samples.Length, 3, 5);
                    for (int i = 0; i < samples.Length; i++)
                        Assert.Matches("^\\d\\d:\\d\\d:\\d\\d," + i + ",23\\.5,$", samples[i]);
                    Assert.Equal(",,ooOoo", lines.Last());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        #region Helpers

        // A shown MainForm; a timer records and closes each message box ("caption: text").
        private class App : IDisposable
        {
            /// <summary>
            /// A shown MainForm: the handle exists before UIContext posts to it.
            /// </summary>
            public MainForm Form;
            private Timer _closer = new Timer();
            private List<string> _messages = new List<string>();
            /// <summary>
            /// Boxes already recorded, so a box still open on the next tick is not counted twice.
            /// </summary>
            private List<Form> _closed = new List<Form>();
            /// <summary>
            /// Consumed first in, first out, one reading per visible Dialog_EnterValue.
            /// </summary>
            public Queue<string> Readings = new Queue<string>();    // typed into each value dialog, then OK
            /// <summary>
            /// The context in place before App, restored in Dispose.
            /// </summary>
            private SynchronizationContext _context;
            private UIContext _ui_context;

            public App(string port)
            {
                // Every 100 ms while the loop is pumped, message boxes are recorded and closed.
                _closer.Interval = 100;
                _closer.Tick += CloseMessages;
                _closer.Start();
                // Shown before UIContext is made, because BeginInvoke needs the form's handle.
                Form = new MainForm(new Units(false));
                Form.Show();
                _context = SynchronizationContext.Current;
                _ui_context = new UIContext(Form);
                SynchronizationContext.SetSynchronizationContext(_ui_context);
                ((ComboBox)Get(Form, "PortCombo")).Text = port;
            }

            /// <summary>
            /// A copy, so callers see a snapshot and cannot change the record.
            /// </summary>
            public string[] Messages { get { return _messages.ToArray(); } }
            public List<ConnectedDevice> Devices { get { return (List<ConnectedDevice>)Get(Form, "_devices"); } }
            public List<MiddleClass> Pages { get { return (List<MiddleClass>)Get(Form, "_pages"); } }
            /// <summary>
            /// The page on top of the stack, or null when no page is open.
            /// </summary>
            public MiddleClass Page { get { return Pages.LastOrDefault(); } }

            /// <summary>
            /// The add button creates the sensor list form, which is then read from its private
            /// field.
            /// </summary>
            public Form OpenSensorList()
            {
                Call(Form, "AddButton_Click", null, EventArgs.Empty);
                return (Form)Get(Form, "_sensor_list");
            }

            // Picks the row, applies and waits until the sensor is listed and fully polled.
            public void Add(Form list, string row)
            {
                Select(list, row);
                SynchronizationContext.SetSynchronizationContext(_ui_context);    // a MessageBox leaves Mono's in place
                Call(list, "ApplyButton_Click", null, EventArgs.Empty);
                // Waits for RangeMax as a sign the first poll is complete. On timeout, the failure
                // shows the messages collected.
                Assert.True(Pump(() => Devices.Count == 1 && Devices[0].device.Get("RangeMax") != null), String.Join("\n", Messages));
            }

            private void CloseMessages(object sender, EventArgs e)
            {
                // Copies OpenForms first, since closing a form inside the loop changes that
                // collection.
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (f is Dialog_EnterValue && f.Visible && Readings.Count > 0)
                    {
                        ((TextBox)Get(f, "ValueText")).Text = Readings.Dequeue();
                        // Setting DialogResult on a modal dialog closes it with OK.
                        f.DialogResult = DialogResult.OK;
                    }
                    if (f.GetType().Name == "MessageBoxForm" && !_closed.Contains(f))
                    {
                        _closed.Add(f);
                        // Recorded as the box's caption and text joined by a colon.
                        _messages.Add(f.Text + ": " + Get(f, "msgbox_text"));
                        f.Close();
                    }
                }
            }

            public void Dispose()
            {
                ((Form)Get(Form, "_sensor_list")).Dispose();
                Form.Close();
                Form.Dispose();
                _closer.Dispose();
                // Puts back the context saved in the constructor, so the next test starts clean.
                SynchronizationContext.SetSynchronizationContext(_context);
            }
        }

        // Runs posts (the SensorList worker's end) on the test's UI thread, as Application.Run's context
        // would; Mono's WindowsFormsSynchronizationContext posts to the thread that first made one.
        private class UIContext : SynchronizationContext
        {
            private Control _ui;

            public UIContext(Control ui)
            {
                _ui = ui;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Post must not wait: BeginInvoke queues the callback for the next DoEvents in
                // Pump.
                _ui.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // Send waits until the callback has run on the form's thread.
                _ui.Invoke(d, state);
            }
        }

        private static void Select(Form list, string row)
        {
            ListView view = (ListView)Get(list, "listView1");
            // Single throws unless exactly one row has this text.
            view.Items.Cast<ListViewItem>().Single(i => i.Text == row).Selected = true;
        }

        // Runs the UI until the condition holds or the time is up.
        private static bool Pump(Func<bool> until, int ms = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is tested before each wait, so one that already holds returns at once.
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Tested once more, so a condition met during the last pass still counts.
            return until();
        }

        private static object Get(object o, string field)
        {
            // Finds instance fields declared on the runtime type. A misspelled name throws a
            // NullReferenceException.
            return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        private static object Call(object o, string method, params object[] args)
        {
            // Only non-public instance methods are found, and an unknown name throws.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        #endregion
    }
}
