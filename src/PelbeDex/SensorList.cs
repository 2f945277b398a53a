/*
 * Builds the list of sensor types that can be attached to one serial port, then creates the port
 * and device objects for the row the user picks and checks on a background thread that the device
 * answers. ShowForm must run first: it stores the port details, the add-sensor callback and the
 * caller's port array, fills the list and shows the form. ApplyButton_Click grows the port array
 * by one, puts a new ConnectedPort with its device in the last slot, keeps the device in a field
 * and starts the worker. DoWork polls that last port until the device reports valid data.
 * RunWorkerCompleted then hands the device and array to the callback, or disconnects the port and
 * clears the stored state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;
using System.Threading;

namespace PelbeDex
{
    public partial class SensorList : Form
    {
        /// <summary>
        /// Callback run on the UI thread with the new device and the grown port array once the
        /// device has answered.
        /// </summary>
        private AddSensorDelegate _add_sensor;
        /// <summary>
        /// Description and COM port of the port being set up; its description decides between the
        /// NFC list and the serial sensor list.
        /// </summary>
        private PortInfo _port_info;
        /// <summary>
        /// Copy of the caller's array reference. Array.Resize in ApplyButton_Click puts a new array
        /// in this field, so the caller's variable passed by ref never sees the added port; the
        /// grown array reaches the caller only through _add_sensor.
        /// </summary>
        private ConnectedPort[] _port_list;
        /// <summary>
        /// Device being probed. Apply sets it before starting the worker, and both DoWork and
        /// RunWorkerCompleted read it, so it must not change while the worker runs.
        /// </summary>
        private ConnectedDevice device;

        public SensorList()
        {
            InitializeComponent();
            // RunWorkerCompleted checks this flag before treating Cancelled as a failure. DoWork
            // reports failure by setting e.Cancel itself, not through CancelAsync.
            backgroundWorker1.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Null add_sensor leaves the form hidden and every field unchanged. Each call replaces the
        /// stored port, callback and array, clears the list and re-enables Apply, so the form can
        /// be reused for port after port.
        /// </summary>
        public void ShowForm(AddSensorDelegate add_sensor, PortInfo port_info, ref ConnectedPort[] port_list)
        {
            if (add_sensor == null)
                return;
            _add_sensor = add_sensor;

            _port_info = port_info;
            _port_list = port_list;

            listView1.SmallImageList = imageList1;
            listView1.LargeImageList = imageList1;
            
            // Reset on every call so the designer size is restored whenever the form is shown
            // again.
            ClientSize = new Size(640, 480);
            
            listView1.Items.Clear();
            // Held false here, so every row guarded only by show_all is never added, and each
            // other row appears only when its OEM flag is set.
            bool show_all = false;
            // The match is case-sensitive. A port whose description holds this text gets the NFC
            // row only, and the address controls are hidden because the NFC branch in Apply always
            // uses address 1.
            if (_port_info.description.Contains("NFC reader"))
            {
                // The image index picks the icon from imageList1; entries 0 to 9 there are set in
                // the designer.
                if (OEM_Info.OEM.PyroNFC_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 6, Text = OEM_Info.OEM.PyroNFC });
                SlaveAddressText.Text = "1";
                SlaveAddressLabel.Visible = false;
                SlaveAddressText.Visible = false;
                SlaveAddressWindow.Visible = false;
            }
            else
            {
                // Each supported serial sensor gets one row. Its Text must equal the string Apply
                // compares against, since the row is matched to a driver by its text alone.
                if (OEM_Info.OEM.PyroBus_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 0, Text = OEM_Info.OEM.PyroBus });
                if (OEM_Info.OEM.PyroMini_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 1, Text = OEM_Info.OEM.PyroMini });
                if (OEM_Info.OEM.FibreMini_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 2, Text = OEM_Info.OEM.FibreMini });
                if (OEM_Info.OEM.ExTemp_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 3, Text = OEM_Info.OEM.ExTemp });
                if (OEM_Info.OEM.PyroMiniBus_Supported || show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 4, Text = OEM_Info.OEM.PyroMiniBus });
                // These rows come after the supported ones and need show_all to appear. Several
                // reuse icon 5 or 7 as they share another sensor's icon.
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 8, Text = OEM_Info.OEM.PyroMiniUSB });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 7, Text = OEM_Info.OEM.PyroUSB });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 5, Text = OEM_Info.OEM.CI5344_Digi });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 5, Text = OEM_Info.OEM.CI5403 });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 9, Text = "RS Pro" });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 7, Text = "CI5413 (HAMM)" });
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 5, Text = "CI5433" });	// PyroMiniBus still
                if (show_all)
                    listView1.Items.Add(new ListViewItem() { ImageIndex = 5, Text = "CI5441" });	// PyroMiniBus still
                // The address is reset to 1 each time a port is shown, for NFC too, as Apply
                // checks even the hidden box.
                SlaveAddressText.Text = "1";
                SlaveAddressLabel.Visible = true;
                SlaveAddressText.Visible = true;
                SlaveAddressWindow.Visible = true;
            }
            // Apply disables itself while a probe runs; this re-enables it for the next port.
            ApplyButton.Enabled = true;
            // Shown modeless, so ShowForm returns at once and the result arrives later through
            // _add_sensor.
            Show();
        }

        /// <summary>
        /// Checks the input, then runs the one branch whose text matches the selected row. Every
        /// branch grows the port array by one, builds a transport and request list on the stored
        /// COM port, wraps them in a ConnectedPort in the last slot, adds the device and starts the
        /// worker.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Keeps a second click from calling RunWorkerAsync while the worker is busy, which
            // would throw. Every early return below re-enables it.
            ApplyButton.Enabled = false;
            int address;
            // Text that does not parse becomes 0 and fails the range check below, e.g. "abc" gives
            // 0 and an error box.
            if (!Int32.TryParse(SlaveAddressText.Text, out address))
                address = 0;


            // Nothing selected, so there is no row text to match against.
            if (listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Select a sensor", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            if (listView1.SelectedIndices.Count > 1)
            {
                MessageBox.Show("Select ONE sensor", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            // The address is checked for every sensor, including ExTemp and NFC, which ignore it.
            // Keeping it within 1 to 255 means the (byte) casts below never wrap: "256" is refused
            // rather than becoming 0.
            if (address < 1 || address > 255)
            {
                MessageBox.Show("Enter an address in the range 1 - 255", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            // Only the first selected index is used; the count checks above ensure there is
            // exactly one.
            int i = listView1.SelectedIndices[0];

            if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroBus) == 0)
            {
                // With no ports yet, a one-slot array is created; otherwise Array.Resize copies
                // into an array one longer. Either way the new port goes in the last slot, which
                // DoWork and RunWorkerCompleted rely on.
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // 9600 baud, no parity, one stop bit, the line settings most branches below share.
                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                // The address, already limited to 1 to 255, goes both to the driver and to the
                // ConnectedDevice.
                device = new ConnectedDevice(OEM_Info.OEM.PyroBus, new PelbemexPyroBus((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);

                // Runs DoWork on a pool thread; the outcome is handled in RunWorkerCompleted.
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroMini) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroMini, new PelbemexPyroMini((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroMiniBus) == 0 ||
                String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroMiniUSB) == 0)
            {
                // PyroMiniUSB rows go down this branch too, so they get the PyroMiniBus driver and
                // name.
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.CI5403) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // Same driver and name as PyroMiniBus, but the line runs at 19200 baud with two
                // stop bits.
                Modbus m = new Modbus(_port_info.comport, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, "CI5433") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // PyroMiniBus driver with 9600 baud and two stop bits.
                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, "CI5441") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // PyroMiniBus driver at 57600 baud, one stop bit.
                Modbus m = new Modbus(_port_info.comport, 57600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroUSB) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexPyroUSB((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, "CI5413 (HAMM)") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // Differs from the PyroUSB branch only in the last Modbus argument, which is true
                // here.
                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, true);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                // Uses the PyroUSB driver and is stored under the PyroUSB name.
                device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexPyroUSB((byte)address, rq), (byte)address);
                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, "RS Pro") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                // Stored under the literal row text, not an OEM name.
                device = new ConnectedDevice("RS Pro", new PelbemexRSPro((byte)address, rq), (byte)address);
                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, "CI5344 Digi") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // 19200 baud, no parity, one stop bit.
                Modbus m = new Modbus(_port_info.comport, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice("CI5344 Digi", new PelbemexCI5344_Digi((byte)address, rq), (byte)address);
                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.FibreMini) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                Modbus m = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                device = new ConnectedDevice(OEM_Info.OEM.FibreMini, new PelbemexFibreMini((byte)address, rq), (byte)address);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.ExTemp) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // 1200 baud with odd parity, and the first of the two flags set.
                Modbus m = new Modbus(_port_info.comport, 1200, System.IO.Ports.Parity.Odd, System.IO.Ports.StopBits.One, 8, true, false);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                // Fixed at address 125 whatever the address box holds; the selection handler
                // disables the box for this row.
                device = new ConnectedDevice(OEM_Info.OEM.ExTemp, new PelbemexExTemp(125, rq), 125);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
            else if (String.Compare(listView1.Items[i].Text, OEM_Info.OEM.PyroNFC) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new ConnectedPort[1];
                }
                else
                {
                    Array.Resize<ConnectedPort>(ref _port_list, _port_list.Length + 1);
                }
                int j = _port_list.Length - 1;

                // An NFC reader uses its own interface in place of Modbus, still wrapped in the
                // same request list type.
                NFC_Interface m = new NFC_Interface(_port_info.comport);
                InterfaceRequestList rq = new InterfaceRequestList(m);
                _port_list[j] = new ConnectedPort(_port_info.description, _port_info.comport, m, rq, true);
                // The driver takes no address and the device is recorded with address 1.
                device = new ConnectedDevice(OEM_Info.OEM.PyroNFC, new PelbemexPyroNFC(rq), 1);

                _port_list[j].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Hides without touching the stored port, array or callback; the next ShowForm replaces
        /// them.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// The address box is disabled while the ExTemp row is selected, as ExTemp always uses
        /// address 125.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared; Count 0 then takes
            // the else branch and re-enables the box.
            if (listView1.SelectedIndices.Count > 0 &&
                String.Compare(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.ExTemp) == 0)
            {
                SlaveAddressText.Enabled = false;
            }
            else
            {
                SlaveAddressText.Enabled = true;
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // At most 100 rounds with a 10 ms sleep each, so the device has roughly one second
            // plus processing time to answer.
            for (int i = 0; i < 100; i++)
			{
				// Only the newly added port, in the last slot, is processed; the request list is
				// what sends requests and reads replies for the device.
				_port_list[_port_list.Length - 1].request_list.Process();
                Thread.Sleep(10);
                // Stops at the first round where the driver holds valid data; e.Cancel false then
                // means success.
                if (device.device.DataValid())
                {
                    e.Cancel = false;
                    return;
                }					
			}
            // Reaches RunWorkerCompleted as e.Cancelled true.
            e.Cancel = true;
        }

        /// <summary>
        /// Runs on the UI thread that started the worker, so it may show message boxes and call the
        /// form's methods.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is true only when DoWork ended without DataValid() turning true; Error is
            // set when DoWork threw.
            if (backgroundWorker1.WorkerSupportsCancellation && (e.Cancelled || e.Error != null))
            {
                MessageBox.Show("Device is not responding!", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                device = null;
                // Only the port added by this Apply is disconnected; the earlier ports in the
                // array are left connected.
                _port_list[_port_list.Length - 1].Disconnect();
                // Clearing the port info means Apply cannot run again until ShowForm supplies a
                // new port.
                _port_list = null;
                _port_info = null;
            }
            else
            {
                // Invoke runs the callback synchronously on the form's thread, passing the probed
                // device and the array now holding the new port.
                Invoke(_add_sensor, device, _port_list);
            }
            // The form hides whether the probe worked or failed.
            Hide();
        }

    }

    /// <summary>
    /// Holds a message's text, buttons and icon together with a flag saying whether one is waiting
    /// to be shown.
    /// </summary>
    public class MessagePending
    {
        protected string _Message; 
        protected MessageBoxButtons _Buttons;
        protected MessageBoxIcon _Icon;
        protected bool _Status;

        public MessagePending()
        {
            // Starts with no message and the flag false.
            Clear();
        }

        public void SetMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            _Message = message;
            _Buttons = buttons;
            _Icon = icon;
            // Setting a message marks it pending; a second call overwrites the first.
            _Status = true;
        }

        public void Clear()
        {
            _Message = null;
            _Buttons = MessageBoxButtons.OK;
            _Icon = MessageBoxIcon.Hand;
            _Status = false;
        }

        /// <summary>
        /// Copies the stored values out but leaves the pending flag set; Clear must be called to
        /// drop it.
        /// </summary>
        public void GetMessage(ref string message, ref MessageBoxButtons buttons, ref MessageBoxIcon icon)
        {
            message = _Message;
            buttons = _Buttons;
            icon = _Icon;
        }

        /// <summary>
        /// True from SetMessage until the next Clear.
        /// </summary>
        public Boolean Pending()
        {
            return(_Status);
        }
    }
}
