/*
 * Runs the main window of a tool that reads and writes a controller's settings over Modbus, kept
 * in one static Configuration shared with the page controls. Toolbar handlers swap the Home,
 * Communications, I/O, Log, Script and SMS pages into one panel and set current_window. A
 * BackgroundWorker connects, checks the firmware version (offering an HTTP-served update) and the
 * login, then every 50 ms serves the visible page's update_* and apply_* flags and polls its live
 * values. Pages refresh through BWjob codes sent with ReportProgress. Static helpers pack strings,
 * addresses and compressed script text into 16-bit registers, low byte first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using ModbusInterface;
using Newtonsoft.Json;
using System.IO.Compression;
using BitmapRegionTest;
using OwnerControls;

namespace Configuracion
{
    /// <summary>
    /// Borderless main form that owns one instance of each page control, the connection worker and
    /// the toolbar. Pages raise request flags on the UI thread and the worker clears them after
    /// acting, with no lock between the two sides.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Single configuration shared by all pages and by the worker thread. It is replaced
        /// wholesale when a file is loaded, and by a fresh Configuration on every OnlineMode call,
        /// so code must read it through this field each time instead of holding an earlier
        /// reference.
        /// </summary>
        public static Configuration configuration = new Configuration();
        public Home dlgHome;
        /// <summary>
        /// The only static page instance. Boton_maximize_Click moves this same control into a
        /// MaximizedScript window and back, so its state survives the switch.
        /// </summary>
        public static Script dlgScript = new Script();
        public IO dlgIO = new IO();
        public Communications dlgCommunications = new Communications();
        public Log dlgLog = new Log();
        public SMS dlgSMS = new SMS();
        /// <summary>
        /// Toolbar button of the page now shown. Each page handler clears its Selected flag before
        /// recording its own button here. It is null until the first page is chosen.
        /// </summary>
        private BitmapButton selected_tool_button;

        /// <summary>
        /// Path chosen in the open or save dialog while connected. The worker's Home case reads it
        /// when it serves the matching flag below.
        /// </summary>
        public string configuration_file_path;
        /// <summary>
        /// Set by Tool_save_download_Click while connected. The worker's Home case clears it first,
        /// then reads every group from the controller and writes the JSON file.
        /// </summary>
        public bool download_configuration;
        /// <summary>
        /// Set by Tool_open_load_Click while connected. The worker's Home case clears it, loads the
        /// file and writes every group to the controller. If both flags are set, the download is
        /// served first and the upload waits for a later cycle.
        /// </summary>
        public bool upload_configuration;

        /// <summary>
        /// Records that a close was refused because the worker was still running. BW_Ended calls
        /// Close again once the worker has stopped.
        /// </summary>
        private bool close_pending;
        /// <summary>
        /// Recreated on every connect and left in place after it finishes, so IsBusy, not null,
        /// tells whether a session is live. It is null only before the first connect, which is why
        /// every check tests for null first.
        /// </summary>
        private static BackgroundWorker connection_worker;
        /// <summary>
        /// Bluetooth LE client whose advertisements are handed to the Home page's handler. If
        /// setting it up throws, that tab is disabled instead.
        /// </summary>
        public static nsoftware.IPWorksBLE.Bleclient bleClient;
        /// <summary>
        /// Modbus unit id used for every request in the session. It is copied from the connection
        /// settings when connecting and replaced in ModbusWriteModbus as soon as a new id has been
        /// written.
        /// </summary>
        private byte slave_id;
        /// <summary>
        /// Job codes passed as the percentage argument of ReportProgress. BW_UpdateUI switches on
        /// them, so they are identifiers, not progress. Numbering starts at 1, and each name maps
        /// to one page refresh method.
        /// </summary>
        public enum BWjob
        {
            UPDATE_HOME = 1,
            UPDATE_SOFTWARE_INFO,
            UPDATE_COMMUNICATIONS,
            UPDATE_MODEM_BT,
            UPDATE_MQTT_AND_NTP,
            UPDATE_MQTT_STATUS,
            UPDATE_LORA,
            UPDATE_SLAVES,
            UPDATE_SLAVE_STATUS,
            UPDATE_IO_CONFIG,
            UPDATE_IO_STATUS,
            UPDATE_LOG,
            ADD_LOG_EVENT,
            UPDATE_SCRIPT,
            UPDATE_SCRIPT_STATUS,
            UPDATE_SCRIPT_VARIABLES,
            UPDATE_SMS,
            UPDATE_FIRMWARE_STATUS,
        };

        public delegate void ChangeDelegate();

        /// <summary>
        /// One ToolTip for the whole toolbar. OnlineMode rewrites the connect, open and save texts
        /// because those buttons change role between online and offline.
        /// </summary>
        private ToolTip tool_tip = new ToolTip();

        #region WINDOW RESIZE
        /// <summary>
        /// Set by the page handlers on the UI thread and read by the worker at the top of each
        /// cycle to choose which page to poll. It holds one of the WINDOW_* values and starts at
        /// WINDOW_HOME (0).
        /// </summary>
        public int current_window;
        public const int WINDOW_HOME = 0;
        public const int WINDOW_COMMUNICATIONS = 1;
        public const int WINDOW_IO = 2;
        public const int WINDOW_LOG = 3;
        public const int WINDOW_SCRIPT = 4;
        public const int WINDOW_SMS = 5;
        #endregion

        public static readonly int[] baud_rates_485 = { 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200 };
        public static readonly string[] parities_485 = { Properties.Resources.FormMain_parity_none, Properties.Resources.FormMain_parity_even, Properties.Resources.FormMain_parity_odd };
        public static readonly string[] formats_MQTT = { "JSON", "Ultralight" };
        /// <summary>
        /// Mirror of the online state. Only OnlineMode writes it, and it is static so other classes
        /// can test it.
        /// </summary>
        public static bool is_connected = false;

        public static CustomModbus Modbus = new CustomModbus(); //A class with all the functions and configuration details for the SCADA Modbus Protocol, plus some auxiliary functions.

        public FormMain()
        {
            // Clone gives a writable copy of the thread culture, which is then forced to use '.'
            // as decimal separator. Numbers then format and parse the same way whatever the
            // regional settings. The change applies to this thread only.
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = culture;
            // Disables the WinForms check that throws when a control is used from a thread other
            // than the one that created it.
            CheckForIllegalCrossThreadCalls = false;
            // The Home page must exist before the Bluetooth setup below, which either hands it
            // advertisements or disables its Bluetooth tab.
            dlgHome = new Home();
            InitializeComponent();

            try
            {
                // Any exception while creating or setting up the BLE client is swallowed. The only
                // fallback is disabling the Bluetooth tab, so the rest of the tool still works
                // without Bluetooth.
                bleClient = new nsoftware.IPWorksBLE.Bleclient(this.components);
                bleClient.RuntimeLicense = "YOUR_IPWORKSBLE_RUNTIME_LICENSE";
                bleClient.OnAdvertisement += dlgHome.BleClient_OnAdvertisement;
            }
            catch
            {
                dlgHome.DisableBluetoothTab();
            }
           
            // These initial texts match the offline roles. OnlineMode swaps the connect, open and
            // save tips later.
            tool_tip.SetToolTip(tool_connect, Properties.Resources.Global_connect);
            tool_tip.SetToolTip(tool_open_load, Properties.Resources.Global_upload);
            tool_tip.SetToolTip(tool_save_download, Properties.Resources.Global_download);
            tool_tip.SetToolTip(tool_home, Properties.Resources.tool_home_Text);
            tool_tip.SetToolTip(tool_communications, Properties.Resources.tool_communications_Text);
            tool_tip.SetToolTip(tool_io, Properties.Resources.tool_io_Text);
            tool_tip.SetToolTip(tool_log, Properties.Resources.tool_log_Text);
            tool_tip.SetToolTip(tool_script, Properties.Resources.tool_script_Text);
            tool_tip.SetToolTip(tool_sms, Properties.Resources.tool_sms_Text);

            BitmapRegion.CreateControlRegion(this, Properties.Resources.fondo);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Assigning Style replaces the base window styles instead of adding to them, so
                // only the styles named in the comment remain. Together with FormBorderStyle None
                // this gives the borderless window that the custom title label moves.
                cp.Style = 0x020A0000; // WS_CLIPCHILDREN | WS_SYSMENU | WS_MINIMIZEBOX
                cp.ClassStyle = 0x00000008; // CS_DBLCLKS
                return cp;
            }
        }

        #region GUI EVENTS
        /// <summary>
        /// Initializes the GUI for the start of the application
        /// </summary>
        private void FormPrincipal_Load(object sender, EventArgs e)
        {
            // Starting offline selects the Home page, resets configuration and fills every page
            // with default values.
            OnlineMode(false);

            // Turns the version constant into dotted text: a value printing as 1234 appends "
            // v1.2.34". The number must print with at least four digits, or Substring(2, 2)
            // throws.
            string version = Mapa.Mapa.FIRMWARE_VERSION.ToString();
            label_title.Text += (" v" + version[0] + "." + version[1] + "." + version.Substring(2, 2));
        }

        /// <summary>
        /// Pass the current state of the program (software, communications, I/O, logs, etc...) to the UI
        /// </summary>
        private void ConfigToUIAll()
        {
            // Fills each page from the shared configuration. It is called after a file load and by
            // OnlineMode after its reset, so every page shows the same data.
            dlgHome.ConfigToUI_SoftwareInfo();
            dlgCommunications.ConfigToUI_Communications();
            dlgCommunications.ConfigToUI_Modem_BT_NTP();
            dlgCommunications.ConfigToUI_MQTT();
            dlgCommunications.ConfigToUI_Lora();
            dlgIO.ConfigToUI_IO();
            dlgSMS.ConfigToUI_SMS();

            dlgScript.ConfigToUI_Script(false);
        }

        /// <summary>
        /// Pass the current state of the GUI to the program
        /// </summary>
        private bool UIToConfigAll(bool alerts) //Allow the user to read messages related to the user interface values when necessary
        {
            // Each page copies its controls into configuration in this fixed order. The chain
            // stops at the first page that returns false, leaving later pages uncopied. The alerts
            // flag is passed to every page unchanged.
            bool res = true;

            res = dlgHome.UIToConfig_SoftwareInfo(alerts);
            if (res) { res = dlgCommunications.UIToConfig_Communications(alerts); }
            if (res) { res = dlgCommunications.UIToConfig_Modem_BT_NTP(alerts); }
            if (res) { res = dlgCommunications.UIToConfig_MQTT(alerts); }
            if (res) { res = dlgCommunications.UIToConfig_Lora(alerts); }
            if (res) { res = dlgSMS.UIToConfig_SMS(alerts); }
            if (res) { res = dlgIO.UIToConfig(alerts); }
            if (res) { res = dlgScript.UIToConfig_Script(alerts); }
            return res;
        }

        /// <summary>
        /// Drag state for moving the borderless window by its title label. drag_start_point holds
        /// the grab position in label coordinates.
        /// </summary>
        private Point drag_start_point;
        private bool is_dragging;

        private void Label_title_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag. MouseUp ends it whichever button is released.
            if (e.Button == MouseButtons.Left)
            {
                is_dragging = true;
                drag_start_point = new Point(e.X, e.Y);
            }
        }

        private void Label_title_MouseUp(object sender, MouseEventArgs e)
        {
            is_dragging = false;
        }

        private void Label_title_MouseMove(object sender, MouseEventArgs e)
        {
            if (is_dragging)
            {
                // Converts the cursor to screen space through the form and subtracts the grab
                // offset, so the grabbed point stays under the cursor. With a grab at (10, 5), a
                // move reporting (14, 5) shifts the form 4 pixels right.
                Point p = new Point(e.X, e.Y);
                Point p1 = this.PointToScreen(p);
                Point p2 = new Point(p1.X - drag_start_point.X, p1.Y - drag_start_point.Y);
                this.Location = p2;
            }
        }

        private void Button_close_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, which may postpone the close while the worker runs.
            Close();
        }

        /// <summary>
        /// Closes this application's forms and stores the values in the gui when this form is closing
        /// </summary>
        private void FormPrincipal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close during a session is refused once: the worker is asked to cancel, and
            // close_pending makes BW_Ended call Close again after the worker ends. On that second
            // pass this check passes and the settings are saved.
            if (connection_worker != null && connection_worker.IsBusy)
            {
                connection_worker.CancelAsync();
                e.Cancel = true;
                close_pending = true;
                return;
            }
            // Saving runs only on the final pass, after the worker has stopped.
            dlgHome.StoreConnectionConfiguration();
            Properties.Settings.Default.Save();
        }

        private void Button_minimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void Button_help_Click(object sender, EventArgs e)
        {
            // Picks the English help page only when the UI culture name is exactly en-EN. Any
            // other culture, including other English ones, opens the other language page.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "en-EN")
            {
                System.Diagnostics.Process.Start("http://wiki.vendor.example/en/home");
            }
            else
            {
                System.Diagnostics.Process.Start("http://wiki.vendor.example/es/home");
            }
        }

        /// <summary>
        /// Create a backgroundworker that handles the communications between GUI and SCADA, if it is not currently busy. If it is busy, sends a signal to close it.
        /// </summary>
        private void Tool_connect_Click(object sender, EventArgs e)
        {
            // The same button disconnects. With a live worker it only requests cancellation, and
            // BW_Ended finishes the disconnect once the loop notices.
            if (connection_worker != null && connection_worker.IsBusy)
            {
                connection_worker.CancelAsync();
                return;
            }

            // Copies the Home page's connection fields into Modbus.connection, which the checks
            // below and the worker read next.
            dlgHome.UpdateConnectionInformation();

            // The session unit id comes from the connection settings, not from the configuration's
            // Modbus group.
            slave_id = Modbus.connection.slave_id;
            // A serial link with an empty port name stops here, before any page state is touched.
            if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.SERIAL_CONNECTION && Modbus.connection.serial_port == "")
            {
                MessageBox.Show(Properties.Resources.FormMain_select_port, Properties.Resources.Global_attention, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Captures the pages into configuration without alerts, only so it can be compared
            // with a default one. A page returning false is ignored here.
            UIToConfigAll(false);

            // The fresh default gets the current compiled script (asm), so a difference in
            // compiled form alone does not trigger the prompt. Any other difference asks before
            // the session start replaces configuration.
            Configuration default_configuration = new Configuration();
            default_configuration.script.asm = configuration.script.asm;

            if (!Compare(configuration, default_configuration))
            {
                // Answering No keeps everything as it is, and no worker is created.
                if (MessageBox.Show(Properties.Resources.FormMain_confirm_new_config, Properties.Resources.Global_attention, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            // Marks every page for a full read, so each page fetches its settings from the
            // controller the first time the worker serves it.
            dlgHome.update_software_info = true;
            dlgCommunications.update_communications = true;
            dlgCommunications.update_modem_bt_ntp = true;
            dlgCommunications.update_mqtt = true;
            dlgCommunications.update_lora = true;
            dlgScript.update_script = true;
            dlgIO.update_io = true;
            dlgSMS.update_sms = true;
           

            // Resets the UI to offline before the worker starts. OnlineMode also replaces
            // configuration with a fresh one, which is the loss the prompt above warned about.
            OnlineMode(false);

            // A new worker per session. Cancellation lets the connect button and the close path
            // stop it, and progress reports carry BWjob codes to the UI thread.
            connection_worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            connection_worker.DoWork += new DoWorkEventHandler(BW_ConnectionTask);
            connection_worker.ProgressChanged += new ProgressChangedEventHandler(BW_UpdateUI);
            connection_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BW_Ended);

            // From here on the UI thread only signals the worker through flags and current_window.
            connection_worker.RunWorkerAsync();
        }

        private void Tool_open_load_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog()
           {
               Title = Properties.Resources.Global_load_dialog,
               Filter = Properties.Resources.FormMain_tool_save_filter,
               Multiselect = false
           };

            // Cancelling the dialog changes nothing, whether online or offline.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Online, loading means sending the file to the controller, so the user confirms
            // before the flag is raised.
            if (connection_worker != null && connection_worker.IsBusy)
            {
                if (MessageBox.Show(Properties.Resources.FormMain_confirm_new_config_upload, Properties.Resources.Global_attention, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // The worker serves uploads only in its Home case, so the Home page is selected to
                // make the next cycle pick the flag up. The file itself is read there, on the
                // worker thread.
                configuration_file_path = dialog.FileName;
                upload_configuration = true;
                tool_home.PerformClick();
                return;
            }
            else
            {
                // Offline, the file is only loaded into the pages. ReadAllText sits outside the
                // try, so only deserialization and RecoverJsonData errors reach the messages
                // below.
                string content = File.ReadAllText(dialog.FileName);
                try
                {
                    // RecoverJsonData is the counterpart of CreateJsonData on save. configuration
                    // is replaced only after both steps succeed, so a bad file leaves the current
                    // one untouched.
                    Configuration loaded = JsonConvert.DeserializeObject<Configuration>(content);
                    loaded.RecoverJsonData();
                    configuration = loaded;
                }
                catch (Exception except)
                {
                    // Shows the raw exception text first, then the localized format error.
                    MessageBox.Show(except.ToString());
                    MessageBox.Show(Properties.Resources.FormMain_invalid_format, Properties.Resources.FormMain_invalid_format_label, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Pages are refreshed from the loaded configuration before the success message.
                ConfigToUIAll();
                MessageBox.Show(string.Format(Properties.Resources.FormMain_upload_successful, dialog.FileName), Properties.Resources.FormMain_upload_successful_label);
            }
        }

        private void Tool_save_download_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Title = Properties.Resources.Global_save_dialog,
                Filter = Properties.Resources.FormMain_tool_save_filter
            };

            // An empty file name is treated like a cancelled dialog.
            if (dialog.ShowDialog() != DialogResult.OK || dialog.FileName == "")
            {
                return;
            }

            // Online, saving means downloading the controller's settings. The worker does that in
            // its Home case, so Home is selected and the flag raised.
            if (connection_worker != null && connection_worker.IsBusy)
            {
                configuration_file_path = dialog.FileName;
                download_configuration = true;
                tool_home.PerformClick();
                return;
            }
            else
            {
                // Offline, the pages are captured with alerts on. A page rejecting its values
                // stops the save before anything is written.
                if (!UIToConfigAll(true))
                {
                    return;
                }

                // CompileScript runs first, with its three arguments passed as they stand, then
                // CreateJsonData, then serialization. The download path in the worker follows the
                // same order.
                dlgScript.CompileScript(false, false, true);
                configuration.CreateJsonData();
                string content = JsonConvert.SerializeObject(configuration, Formatting.Indented);
                File.WriteAllText(dialog.FileName, content);
                MessageBox.Show(string.Format(Properties.Resources.FormMain_save_successful, dialog.FileName), Properties.Resources.FormMain_save_successful_label);
            }
        }

        private void Tool_home_Click(object sender, EventArgs e)
        {
            // Page handlers share one pattern: unselect the previous button, swap the page into
            // main_window, set the status text and current_window. The maximize button shows only
            // for the script page.
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_home;

            // Clear detaches the previous page without disposing it. Each page object lives for
            // the whole session and keeps its state across switches.
            main_window.Controls.Clear();
            main_window.Controls.Add(dlgHome);
            strip_mensaje.Text = Properties.Resources.tool_home_Text;

            // The worker reads this at the top of its next cycle, so this assignment is all it
            // takes to move polling to the Home page, where downloads and uploads are served.
            current_window = WINDOW_HOME;
            button_maximize.Visible = false;
        }

        private void Tool_io_Click(object sender, EventArgs e)
        {
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_io;

            main_window.Controls.Clear();
            main_window.Controls.Add(dlgIO);
            strip_mensaje.Text = Properties.Resources.tool_io_Text;

            current_window = WINDOW_IO;
            button_maximize.Visible = false;
        }

        private void Tool_comunicaciones_Click(object sender, EventArgs e)
        {
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_communications;

            main_window.Controls.Clear();
            main_window.Controls.Add(dlgCommunications);
            strip_mensaje.Text = Properties.Resources.tool_communications_Text;

            current_window = WINDOW_COMMUNICATIONS;
            button_maximize.Visible = false;
        }

        private void Tool_log_Click(object sender, EventArgs e)
        {
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_log;

            main_window.Controls.Clear();
            main_window.Controls.Add(dlgLog);
            strip_mensaje.Text = Properties.Resources.tool_log_Text;

            current_window = WINDOW_LOG;
            button_maximize.Visible = false;
        }

        private void Tool_sms_Click(object sender, EventArgs e)
        {
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_sms;

            main_window.Controls.Clear();
            main_window.Controls.Add(dlgSMS);
            strip_mensaje.Text = Properties.Resources.tool_sms_Text;

            current_window = WINDOW_SMS;
            button_maximize.Visible = false;
        }

        private void Tool_script_Click(object sender, EventArgs e)
        {
            if (selected_tool_button != null)
            {
                selected_tool_button.Selected = false;
            }
            selected_tool_button = tool_script;

            main_window.Controls.Clear();
            main_window.Controls.Add(dlgScript);
            // The script page also takes keyboard focus in its text and refreshes its system
            // variable list each time it is shown.
            dlgScript.FocusText();
            dlgScript.UpdateSystemVariables();
            strip_mensaje.Text = Properties.Resources.tool_script_Text;

            current_window = WINDOW_SCRIPT;
            // Maximizing is offered only for the script page.
            button_maximize.Visible = true;
        }

        private void Boton_maximize_Click(object sender, EventArgs e)
        {
            // The main form hides while the script page lives in a modal MaximizedScript window.
            // ShowDialog blocks below until that window closes.
            Visible = false;
            dlgScript.ShowMaximizeButton(true);
            // The page's size is kept so it can be restored. Adding the page to the new window
            // moves it out of main_window, since a control has only one parent.
            Size parent_size = dlgScript.Size;
            MaximizedScript window = new MaximizedScript();
            // Anchoring on all sides makes the page stretch with the maximized window. It is reset
            // to None before the page goes back.
            dlgScript.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            window.Controls.Clear();
            window.Controls.Add(dlgScript);
            window.ShowDialog();
            // After the modal window closes, the anchor and size are restored, the page is put
            // back at the panel origin, and its own maximize button is hidden again.
            dlgScript.Anchor = AnchorStyles.None;
            dlgScript.Size = parent_size;
            main_window.Controls.Clear();
            main_window.Controls.Add(dlgScript);
            main_window.Controls[0].Location = new Point(0, 0);
            dlgScript.ShowMaximizeButton(false);
            Visible = true;

        }
        #endregion

        
        #region CONNECTION WITH THE CONTROLLER
        /// <summary>
        /// Opens the connection port and checks for the controller.
        /// </summary>
        private bool Connect()
        {
            try
            {
                // BeginConnect returning false means the port or socket could not be opened.
                if (!Modbus.BeginConnect())
                {
                    return false;
                }

                int res;
                // WaitForConnection is polled while it returns 1 (pending); -1 is failure and any
                // other value is success. Cancellation is checked between polls so the connect
                // button can abort a hanging attempt.
                while ((res = Modbus.WaitForConnection()) == 1)
                {
                    if (connection_worker.CancellationPending)
                    {
                        return false;
                    }
                }

                if (res == -1)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the software version and, in case it is different to the one configured, proceeds to the automatic firmware update
        /// </summary>
        private bool UpdateFirmware()
        {
            try
            {
                // Stores the device's firmware version in Modbus.firmwareVersion, which
                // ProcessFirmwareUpgrade later uses to choose register addresses.
                ushort[] res = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_FIRMWARE_VERSION, 1);
                Modbus.firmwareVersion = res[0];

                // A device newer than Mapa.FIRMWARE_VERSION ends the session after a warning.
                // Equal versions continue, and older ones offer an update.
                if (Modbus.firmwareVersion > Mapa.Mapa.FIRMWARE_VERSION)
                {
                    // Invoke runs the box on the UI thread and blocks the worker until it is
                    // dismissed.
                    this.Invoke((MethodInvoker)delegate { MessageBox.Show(string.Format(Properties.Resources.FormMain_newer_firmware_on_rtux, Modbus.firmwareVersion.ToString()), Properties.Resources.Global_attention, MessageBoxButtons.OK, MessageBoxIcon.Warning); });
                    return false;

                }
                else if (Modbus.firmwareVersion < Mapa.Mapa.FIRMWARE_VERSION)
                {
                    // The Func<DialogResult> form returns the user's answer from the UI thread.
                    // Anything but Yes ends the session without updating.
                    if ((DialogResult)this.Invoke((Func<DialogResult>)(() => MessageBox.Show(string.Format(Properties.Resources.FormMain_firmware_update_necessary, Modbus.firmwareVersion.ToString()), Properties.Resources.Global_attention, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))) != DialogResult.Yes)
                    {
                        return false;
                    }

                    // A successful upgrade returns true, and the session continues straight to the
                    // login check.
                    return ProcessFirmwareUpgrade();
                }

                return true;
            }
            catch
            {
                // Read errors end the session without a message.
                return false;
            }
        }

        private bool ProcessFirmwareUpgrade()
        {
           
            // Updates are served only over a TCP link, since the image is fetched from a listener
            // on this PC. Other links get an error, and the session ends.
            if (Modbus.connection.connection_type != ModbusInterface.ConnectionType.TCP_CONNECTION)
            {
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(Properties.Resources.FormMain_update_not_possible, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error); });
                return false;
            }

            try
            {
                // Listens on every local interface at the configured server_port. The same port
                // goes into the URL below.
                TcpListener listener = new TcpListener(IPAddress.Any, Properties.Settings.Default.server_port);
                listener.Start();

                // The URL combines the local IP from Modbus.GetLocalIP, the port and the path
                // /rtu.bin. Only the first request is answered, and its path is not checked.
                var address = "http://" + Modbus.GetLocalIP() + ":" + Properties.Settings.Default.server_port + "/rtu.bin";

                // StringToUshort packs the URL two characters per register, low byte first, with a
                // trailing NUL.
                ushort[] ip_address = StringToUshort(address);

                // Firmware at or below 3302 takes the URL and the start command at fixed register
                // addresses. Newer firmware uses the OTA registers from Mapa and the Wi-Fi URL
                // source constant.
                if (Modbus.firmwareVersion <= 3302)
                {
                    //set url and sent command for new firmware
                    Modbus.WriteMultipleRegisters(slave_id, 28, ip_address);
                    Modbus.WriteSingleRegister(slave_id, 78, 101);

                }
                else
                {
                    //set url and sent command for new firmware
                    Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_OTA_DATA, ip_address);
                    Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_OTA_CONTROL, Mapa.Mapa.OTA_SOURCE_URL_WIFI);

                }

                this.Invoke((MethodInvoker)delegate {
                    strip_connection.Text = Properties.Resources.STRIP_UPDATING;
                });


                // Waits up to 10 000 ms for the controller to connect. On timeout the listener is
                // stopped and the session ends.
                if (!SpinWait.SpinUntil(() => { return listener.Pending(); }, 10000))
                {
                    this.Invoke((MethodInvoker)delegate { MessageBox.Show(Properties.Resources.FormMain_update_no_connection, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error); });
                    listener.Stop();
                    return false;
                }

                // Reads through one buffered stream and writes through a separate buffered writer
                // on the same network stream.
                TcpClient sender = listener.AcceptTcpClient();
                Stream inputStream = new BufferedStream(sender.GetStream());
                StreamWriter outputStream = new StreamWriter(new BufferedStream(sender.GetStream()));
                String line = StreamReadLine(inputStream);

                // The request line must have at least three space-separated parts, such as method,
                // path and protocol. A shorter line throws and ends in the failure message.
                string[] tokens = line.Split(' ');
                string method = tokens[0].ToUpper();
                string httpUrl = tokens[1];
                string httpProtocolVersionString = tokens[2];

                Hashtable requestHeaders = new Hashtable();

                while ((line = StreamReadLine(inputStream)) != null)
                {
                    if (line.Equals(""))
                    {
                        break;
                    }

                    // Each header splits at its first colon, and spaces after the colon are
                    // skipped. A repeated name keeps the last value, and a line without a colon
                    // makes Substring throw.
                    int separator = line.IndexOf(':');
                    string name = line.Substring(0, separator);
                    int pos = separator + 1;
                    while (pos < line.Length && line[pos] == ' ')
                    {
                        pos++; // strip any spaces  
                    }

                    string value = line.Substring(pos, line.Length - pos);
                    requestHeaders[name] = value;
                }


                // The headers announce the exact length of the embedded rtu image. The empty line
                // ends them, and Flush sends them before any body bytes.
                outputStream.WriteLine("HTTP/1.1 200 OK");
                outputStream.WriteLine("Content-Type: application/octet-stream");
                outputStream.WriteLine("Content-Length: " + Properties.Resources.rtu.Length);
                outputStream.WriteLine("Connection: keep-alive");
                outputStream.WriteLine("Accept-Ranges: bytes");

                outputStream.WriteLine("");
                outputStream.Flush();
                int offset = 0;

                // Sends the image in chunks of at most 100 bytes, flushing each one. A 2 500-byte
                // image takes 25 chunks. The percentage shown before each chunk is 100 × offset /
                // length, so 0, 4, … 96; 100 never appears.
                while (offset != Properties.Resources.rtu.Length)
                {
                    int bytes_to_write = Properties.Resources.rtu.Length - offset;
                    int bytes_in_this_loop = (bytes_to_write < 100) ? bytes_to_write : 100;

                    // Body bytes go to BaseStream directly, bypassing the writer's text encoding.
                    outputStream.BaseStream.Write(Properties.Resources.rtu, offset, bytes_in_this_loop);
                    outputStream.Flush();

                    // Progress is computed before offset advances, so it shows the share already
                    // sent.
                    int progress_percentage = (100 * offset / Properties.Resources.rtu.Length);
                    this.Invoke((MethodInvoker)delegate {
                        strip_connection.Text = string.Format(Properties.Resources.STRIP_FIRMWARE_UPGRADE_PROGRESS, progress_percentage);
                    });    

                    offset += bytes_in_this_loop;
                }

                // The client and the listener are closed after the last chunk; only this one
                // request is served.
                sender.Close();
                listener.Stop();

                // Success here means every byte was written to the socket.
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(Properties.Resources.FormMain_update_successful, Properties.Resources.Global_success, MessageBoxButtons.OK, MessageBoxIcon.Information); });

                this.Invoke((MethodInvoker)delegate {
                    strip_connection.Text = Properties.Resources.STRIP_FIRMWARE_UPGRADE_SUCCESSFUL;
                });
                
                return true;
            }
            catch
            {
                // Any exception in the exchange, including a malformed request, ends in this one
                // message, and the session then ends.
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(Properties.Resources.FormMain_update_failed, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error); });
                return false;
            }
        }

        /// <summary>
        /// Asks the security code and validates it against the controller
        /// </summary>
        private bool ValidateSecurityCode()
        {
            try
            {
                // Telemetry links skip the login check.
                if (Modbus.connection.connection_type == ConnectionType.TELEMETRY_CONNECTION)
                {
                    return true;
                }

                // Reads the 8 login registers (16 bytes) and decodes up to the first zero byte. An
                // empty string means no login is set, and access is granted.
                string security_code = UshortToString(Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_LOGIN, 8), 0, false);
                if (security_code == "")
                {
                    return true;
                }

                // Asks until the entry matches or the user cancels. Cancel ends the session; a
                // wrong entry shows an error and asks again.
                while (true)
                {
                    string login = "";
                    if (ShowInputSecurityCodeDialog(ref login, "Login")!= DialogResult.OK)
                    {
                        return false;
                    }

                    if(security_code == login)
                    {
                        return true;
                    }

                    // The first open form owns the box, so it stays in front of the main window.
                    this.Invoke((MethodInvoker)delegate { MessageBox.Show(Application.OpenForms[0], Properties.Resources.Global_wrong_password, Properties.Resources.Global_error); });
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cyclically updates the info in the GUI, watch for changes to write and sends than whenever some info is modified.
        /// </summary>
        private void BW_ConnectionTask(object sender, DoWorkEventArgs e)
        {
            // Counts consecutive failed cycles. A successful cycle resets it, and a fifth failure
            // in a row ends the session.
            int num_errors = 0;

            //Establishes the connection with the controller
            this.Invoke((MethodInvoker)delegate
            {
                strip_connection.Text = Properties.Resources.STRIP_CONECTANDO;
            });

            // Each early return ends DoWork, after which BW_Ended disconnects and returns the UI
            // to offline mode.
            if (!Connect())
            {
                return;
            }

            this.Invoke((MethodInvoker)delegate {
                strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
            });

            // Steps run in this order: open the link, check or update the firmware, check the
            // login. Only then is the UI switched online.
            if (!UpdateFirmware())
            {
                return;
            }

            if (!ValidateSecurityCode())
            {
                return;
            }

            this.Invoke((MethodInvoker)delegate
            {
                // OnlineMode touches controls, so it runs on the UI thread. It also resets
                // configuration and selects Home, so the first cycle serves the Home page.
                OnlineMode(true);
            });

            // Each page case walks if/else chains, so at most one request per chain is served per
            // cycle, in the order listed; remaining flags wait for later cycles. Live values are
            // polled after the requests, and the cycle ends with a 50 ms pause.
            while (true)
            {
                try
                {
                    //Let's start reading the data from the controller
                    switch (current_window)
                    {
                        case WINDOW_HOME:
                            ModbusReadHome();

                            // A login change asks twice. Mismatched or too-long entries only show
                            // an error, and the flag is cleared whatever the outcome.
                            if (dlgHome.modify_login) //write updated login in rtu
                            {
                                string login = "";
                                // ShowInputSecurityCodeDialog marshals itself onto the UI thread,
                                // so it can be called from the worker here.
                                if (ShowInputSecurityCodeDialog(ref login, Properties.Resources.FormMain_new_login) == DialogResult.OK)
                                {
                                    string login_confirmed = "";
                                    if (ShowInputSecurityCodeDialog(ref login_confirmed, Properties.Resources.FormMain_confirm_new_login)== DialogResult.OK)
                                    {
                                        if (login != login_confirmed)
                                        {
                                            this.Invoke((MethodInvoker)delegate { MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_login_mismatch, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error); });
                                        }
                                        else if (login.Length >= 16)
                                        {
                                            this.Invoke((MethodInvoker)delegate { MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_login_too_long, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error); });
                                        }
                                        else
                                        {
                                            //RTU USER/PASSWORD SET
                                            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, Mapa.Mapa.MODBUS_CONFIG_UNPROTECTED_CONSTANT);
                                            // Nine registers: the packed login, zero-padded, then
                                            // 1 in the last slot.
                                            ushort[] byte_login = new ushort[9];
                                            StringToUshort(login).CopyTo(byte_login, 0);
                                            byte_login[8] = 1;
                                            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_LOGIN, byte_login);
                                            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, 0);
                                            this.Invoke((MethodInvoker)delegate { MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_login_changed, Properties.Resources.Global_success, MessageBoxButtons.OK, MessageBoxIcon.Information); });
                                        }
                                    }
                                }
                                dlgHome.modify_login = false;
                            }
                            else if (dlgHome.update_software_info)
                            {
                                ModbusGenericRead(ModbusReadSoftwareInfo, (int)BWjob.UPDATE_SOFTWARE_INFO);
                                dlgHome.update_software_info = false;
                            }
                            else if (dlgHome.apply_software_info)
                            {
                                ModbusGenericWrite(ModbusWriteSoftwareInfo);
                                dlgHome.apply_software_info = false;
                            }

                            //Check if there are operations on download / upload.
                            if (download_configuration) //Donwload data
                            {
                                download_configuration = false;
                                this.Invoke((MethodInvoker)delegate
                                {
                                    strip_connection.Text = Properties.Resources.STRIP_DESCARGANDO;
                                });
                                // Reads every group into configuration, then compiles, prepares
                                // and serializes exactly as the offline save does, and writes the
                                // file from the worker thread.
                                ModbusReadAll();
                                dlgScript.CompileScript(false, false, true);
                                configuration.CreateJsonData();
                                string content = JsonConvert.SerializeObject(configuration, Formatting.Indented);
                                File.WriteAllText(configuration_file_path, content);

                                this.Invoke((MethodInvoker)delegate
                                {
                                    strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
                                });
                                this.Invoke((MethodInvoker)delegate { MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_config_download_successful, Properties.Resources.Global_success, MessageBoxButtons.OK, MessageBoxIcon.Information); });
                            }
                            else if (upload_configuration) //Upload data
                            {
                                upload_configuration = false;
                                // Upload: the file is read on the worker. ReadAllText sits outside
                                // the try, so a read error is handled by the loop's catch as a
                                // communication error.
                                string content = File.ReadAllText(configuration_file_path);
                                try
                                {
                                    Configuration loaded = JsonConvert.DeserializeObject<Configuration>(content);
                                    // configuration is replaced only when the file parses and
                                    // RecoverJsonData succeeds.
                                    loaded.RecoverJsonData();
                                    configuration = loaded;
                                }
                                catch
                                {
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_invalid_format, Properties.Resources.FormMain_invalid_format_label, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    });
                                    // Leaves the switch for this cycle, skipping the write and the
                                    // Home refresh below.
                                    break;
                                }
                                this.Invoke((MethodInvoker)delegate
                                {
                                    // The script page is filled from the loaded file on the UI
                                    // thread before everything is written to the controller.
                                    dlgScript.ConfigToUI_Script(false);
                                });
                                // ModbusWriteAll runs inside a single unlock/relock pair.
                                ModbusGenericWrite(ModbusWriteAll);

                                // Marks the pages to re-read what was just written. The script
                                // page stays as filled from the file instead of being re-read.
                                dlgHome.update_software_info = true;
                                dlgCommunications.update_communications = true;
                                dlgCommunications.update_modem_bt_ntp = true;
                                dlgCommunications.update_mqtt = true;
                                dlgScript.update_script = false;
                                dlgIO.update_io = true;
                                dlgSMS.update_sms = true;
                                this.Invoke((MethodInvoker)delegate
                                {
                                    MessageBox.Show(Application.OpenForms[0], Properties.Resources.FormMain_config_upload_successful, Properties.Resources.Global_success);
                                });
                            }

                            // The Home status is refreshed on every cycle while Home is visible,
                            // after any request above.
                            connection_worker.ReportProgress((int)BWjob.UPDATE_HOME);
                            break;

                        case WINDOW_COMMUNICATIONS:
                            // Fixed priority, one branch per cycle: communications read, then
                            // Modbus, Wi-Fi AP, Wi-Fi STA and serial applies, then
                            // modem/Bluetooth/NTP read, modem and Bluetooth applies, then MQTT
                            // read, MQTT and NTP applies, MQTT status, and finally LoRa read and
                            // LoRa apply.
                            if (dlgCommunications.update_communications)//REGISTERS: 4000 - 4080, 5642 - 5645
                            {
                                // UpdateModemStatus gets true for the three listed modem models
                                // and false for any other. The model is the one last read by
                                // ModbusReadHome.
                                if (dlgHome.modem_model == (int)ModemModel.HUAWEI_E8372H_153 || dlgHome.modem_model == (int)ModemModel.ZTE_MF79U || dlgHome.modem_model == (int)ModemModel.TELIT_ME910C1_NA)
                                {
                                    dlgCommunications.UpdateModemStatus(true);
                                }
                                else
                                {
                                    dlgCommunications.UpdateModemStatus(false);
                                }

                                ModbusGenericRead(ModbusReadCommunications, (int)BWjob.UPDATE_COMMUNICATIONS);
                                dlgCommunications.update_communications = false;
                            }
                            else if (dlgCommunications.apply_modbus)
                            {
                                ModbusGenericWrite(ModbusWriteModbus);
                                dlgCommunications.apply_modbus = false;
                            }
                            else if (dlgCommunications.apply_wifi_ap)
                            {
                                ModbusGenericWrite(ModbusWriteWifiAP);
                                dlgCommunications.apply_wifi_ap = false;
                            }
                            else if (dlgCommunications.apply_wifi_sta)
                            {
                                ModbusGenericWrite(ModbusWriteWifiSTA);
                                dlgCommunications.apply_wifi_sta = false;
                            }
                            else if (dlgCommunications.apply_serial)
                            {
                                ModbusGenericWrite(ModbusWriteSerial);
                                dlgCommunications.apply_serial = false;
                            }
                            else if (dlgCommunications.update_modem_bt_ntp)//REGISTERS: 4082 - 4138, 5624 - 5640, 20211 - 20224
                            {
                                ModbusGenericRead(ModbusReadModem_BT_NTP, (int)BWjob.UPDATE_MODEM_BT);
                                dlgCommunications.update_modem_bt_ntp = false;
                            }
                            else if (dlgCommunications.apply_modem)
                            {
                                ModbusGenericWrite(ModbusWriteModem);
                                dlgCommunications.apply_modem = false;
                            }
                            else if (dlgCommunications.apply_bt)
                            {
                                ModbusGenericWrite(ModbusWriteBT);
                                dlgCommunications.apply_bt = false;
                            }
                            else if (dlgCommunications.update_mqtt)//REGISTERS: 4140 - 5621
                            {
                                ModbusGenericRead(ModbusReadMQTT, (int)BWjob.UPDATE_MQTT_AND_NTP);
                                dlgCommunications.update_mqtt = false;
                            }
                            else if (dlgCommunications.apply_mqtt)
                            {
                                ModbusGenericWrite(ModbusWriteMQTT);
                                dlgCommunications.apply_mqtt = false;
                            }
                            else if (dlgCommunications.apply_ntp)
                            {
                                ModbusGenericWrite(ModbusWriteNTP);
                                dlgCommunications.apply_ntp = false;
                            }
                            else if (dlgCommunications.window_mqtt_visible)//REGISTERS: 70
                            {
                                // MQTT status is polled every cycle while its window is visible
                                // and nothing earlier in the chain is pending. This branch clears
                                // no flag.
                                ushort[] res = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_MQTT_STATUS, 1);
                                dlgCommunications.mqtt_status = res[0];
                                connection_worker.ReportProgress((int)BWjob.UPDATE_MQTT_STATUS);
                            }
                            else if (dlgCommunications.update_lora)//REGISTERS: 20252 - 20325
                            {
                                ModbusGenericRead(ModbusReadLora, (int)BWjob.UPDATE_LORA);
                                dlgCommunications.update_lora = false;
                            }
                            else if (dlgCommunications.apply_lora)//REGISTERS: 20252 - 20325
                            {
                                ModbusGenericWrite(ModbusWriteLora);
                                dlgCommunications.apply_lora = false;
                            }
                            break;

                        case WINDOW_IO:
                            // The configuration read or apply comes first; the live I/O values are
                            // then read on every cycle while the page is visible.
                            if (dlgIO.update_io) //REGISTERS: 19851 - 19867
                            {
                                ModbusGenericRead(ModbusReadIO, (int)BWjob.UPDATE_IO_CONFIG);
                                dlgIO.update_io = false;
                            }
                            else if (dlgIO.apply_io) //REGISTERS: Idem, WRITABLE
                            {
                                ModbusGenericWrite(ModbusWriteIO);
                                dlgIO.apply_io = false;
                            }

                            // Three input registers: the base model, then the module types in
                            // extension slots 0 and 1.
                            ushort[] io_model = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_MODEL, 3);
                            dlgIO.model = io_model[0];
                            dlgIO.ext_module_type[0] = io_model[1];
                            dlgIO.ext_module_type[1] = io_model[2];

                            ushort[] analog_input_type = Modbus.ReadHoldingRegisters(slave_id, (ushort)HoldingRegisters.ANALOG_INPUTS_TYPE, 1);
                            dlgIO.analog_inputs_type = analog_input_type[0];

                            // A fresh 14-slot array is built each cycle: indices 0 to 7 for the
                            // base unit, 8 to 10 for extension slot 0 and 11 to 13 for slot 1.
                            // Slots not read stay false.
                            dlgIO.digital_inputs = new bool[14];
                            // Models 2, 4 and 6 read 8 base inputs, models 1, 3 and 5 read 2, and
                            // any other model reads none.
                            if (dlgIO.model == 2 || dlgIO.model == 4 || dlgIO.model == 6)
                            {
                                bool[] digital_inputs = Modbus.ReadInputs(slave_id, (ushort)DiscreteInputs.INPUT0, 8);
                                for (int i = 0; i < 8; i++)
                                {
                                    dlgIO.digital_inputs[i] = digital_inputs[i];
                                }
                            }
                            else if (dlgIO.model == 1 || dlgIO.model == 3 || dlgIO.model == 5)
                            {
                                bool[] digital_inputs = Modbus.ReadInputs(slave_id, (ushort)DiscreteInputs.INPUT0, 2);
                                for (int i = 0; i < 2; i++)
                                {
                                    dlgIO.digital_inputs[i] = digital_inputs[i];
                                }
                            }

                            // An input module in a slot adds three inputs, read from that slot's
                            // first discrete input address.
                            if (dlgIO.ext_module_type[0] == EXTENSION_MODULES.INPUTS)
                            {
                                bool[] digital_inputs = Modbus.ReadInputs(slave_id, (ushort)DiscreteInputs.INPUT2, 3);

                                dlgIO.digital_inputs[8] = digital_inputs[0];
                                dlgIO.digital_inputs[9] = digital_inputs[1];
                                dlgIO.digital_inputs[10] = digital_inputs[2];
                            }
                            if (dlgIO.ext_module_type[1] == EXTENSION_MODULES.INPUTS)
                            {
                                bool[] digital_inputs = Modbus.ReadInputs(slave_id, (ushort)DiscreteInputs.INPUT3, 3);
                                dlgIO.digital_inputs[11] = digital_inputs[0];
                                dlgIO.digital_inputs[12] = digital_inputs[1];
                                dlgIO.digital_inputs[13] = digital_inputs[2];
                            }

                            // Eight analog inputs are read every cycle, whatever the model.
                            dlgIO.analog_inputs = Modbus.ReadInputRegisters(slave_id, (ushort)InputRegisters.ANALOG_INPUT_0, 8);//REGISTERS: 0h - 7h

                            dlgIO.digital_outputs = new bool[14];
                            // coils uses the same index layout as digital_inputs. Models 2, 4 and
                            // 6 read 8 base coils from address 0; models 1, 3 and 5 read one.
                            bool[] coils = new bool[14];
                            if (dlgIO.model == 2 || dlgIO.model == 4 || dlgIO.model == 6)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, 0, 8);
                                for (int i = 0; i < 8; i++)
                                {
                                    coils[i] = b_coils[i];
                                }
                            }
                            else if (dlgIO.model == 1 || dlgIO.model == 3 || dlgIO.model == 5)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, 0, 1);
                                for (int i = 0; i < 1; i++)
                                {
                                    coils[i] = b_coils[i];
                                }
                            }

                            // An output module fills three coils for its slot. A two-relay module
                            // fills only the first two, leaving the third false.
                            if (dlgIO.ext_module_type[0] == EXTENSION_MODULES.OUTPUTS)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, (ushort)DiscreteOutputs.OUTPUT2, 3);
                                coils[8] = b_coils[0];
                                coils[9] = b_coils[1];
                                coils[10] = b_coils[2];
                            }
                            if (dlgIO.ext_module_type[0] == (int)ExtensionModuleType.MODULE_2RELAYS)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, (ushort)DiscreteOutputs.OUTPUT2, 2);
                                coils[8] = b_coils[0];
                                coils[9] = b_coils[1];
                            }
                            if (dlgIO.ext_module_type[1] == EXTENSION_MODULES.OUTPUTS)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, (ushort)DiscreteOutputs.OUTPUT3, 3);
                                coils[11] = b_coils[0];
                                coils[12] = b_coils[1];
                                coils[13] = b_coils[2];
                            }
                            if (dlgIO.ext_module_type[1] == (int)ExtensionModuleType.MODULE_2RELAYS)
                            {
                                bool[] b_coils = Modbus.ReadCoils(slave_id, (ushort)DiscreteOutputs.OUTPUT3, 2);
                                coils[11] = b_coils[0];
                                coils[12] = b_coils[1];
                            }

                            // Index i doubles as the coil address passed to WriteSingleCoil. A
                            // pending toggle inverts the value just read, writes it and clears the
                            // request, so the page sees the new state in the same report.
                            for (ushort i = 0; i < 14; i++)
                            {
                                dlgIO.digital_outputs[i] = coils[i];
                                if (dlgIO.toggle_output[i])
                                {
                                    dlgIO.digital_outputs[i] = !dlgIO.digital_outputs[i];
                                    Modbus.WriteSingleCoil(slave_id,i , dlgIO.digital_outputs[i]);
                                    dlgIO.toggle_output[i] = false;
                                } 
                            }

                            connection_worker.ReportProgress((int)BWjob.UPDATE_IO_STATUS);
                            break;

                        case WINDOW_LOG:
                            // A full refresh (update_log) or a range refresh (update_log_interval)
                            // rebuilds the list. The status strip shows the update for as long as
                            // it runs.
                            if (dlgLog.update_log || dlgLog.update_log_interval)
                            {
                                this.Invoke((MethodInvoker)delegate
                                {
                                    strip_connection.Text = Properties.Resources.STRIP_UPDATING;
                                });
				                dlgLog.ClearLogList();
                                ushort[] log_count = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_LOG_COUNT, 2);  //Actualiza el contenido del log
                                // The total count is a 32-bit value from two registers, low word
                                // first.
                                int n_registros = UShortToInt32(log_count[0], log_count[1]);
                                // A full refresh starts the read pointer at 0. A range is 1-based:
                                // from 5 to 9 sets the pointer to 4 and reads at most 5 events,
                                // fewer if the log holds less.
                                if (dlgLog.update_log)
                                {
                                    Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_LOG_POINTER, Int32ToUShort(0));
                                }
                                else
                                {
                                    int from = dlgLog.update_log_from - 1;
                                    if (from < 0)
                                    {
                                        from = 0;
                                    }
                                    n_registros = Math.Min(n_registros, dlgLog.update_log_to - dlgLog.update_log_from + 1);
                                    Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_LOG_POINTER, Int32ToUShort(from));
                                }

                                // Each request is a combined read/write, and the Modbus standard
                                // runs the write first. The first request writes 0 and reads the
                                // event at the pointer; later ones write 1 to move to the next
                                // event before reading it.
                                int num_errors_log = 0;
                                bool first = true;
                                while (n_registros > 0)
                                {
                                    try
                                    {
                                        ushort[] doSend = new ushort[1];
                                        doSend[0] = 1;
                                        if (first)
                                        {
                                            doSend[0] = 0;
                                        }
                                        ushort[] read_event = Modbus.ReadWriteMultipleRegisters(slave_id, Mapa.Mapa.HR_LOG_VALUE, 16, Mapa.Mapa.HR_LOG_POINTER_ADVANCE, doSend);
                                        // A good read resets the retry counter and consumes one
                                        // event. A failed read retries without consuming one.
                                        num_errors_log = 0;

                                        n_registros--;
                                        first = false;
                                        LogValue l = new LogValue(); //Obtiene el contenido de dicho evento
                                        // Event layout in 16 registers: 0–3 time as 64 bits, 4–5
                                        // parameter as 32 bits, name from 6 up to its first zero
                                        // byte, type in the low byte of 15.
                                        l.time = (int)UShortToInt64(read_event[0], read_event[1], read_event[2], read_event[3]);
                                        l.parameter = UShortToInt32(read_event[4], read_event[5]);
                                        l.name = UshortToString(read_event, 6, false);
                                        l.var_type = GetLowByte(read_event[15]);
                                        // The event travels to the UI thread inside the UserState
                                        // array, where BW_UpdateUI adds it to the list.
                                        connection_worker.ReportProgress((int)BWjob.ADD_LOG_EVENT, new object[] { l }); //Añade el evento al log
                                    }
                                    catch
                                    {
                                        num_errors_log++;
                                        // Three failures in a row abort the read. The loop's catch
                                        // counts it as a failed cycle, and the refresh flags stay
                                        // set, so the next cycle on this page starts over.
                                        if (num_errors_log == 3)
                                        {
                                            throw new Exception();
                                        }
                                    }
                                }
                                dlgLog.update_log = false;
                                dlgLog.update_log_interval = false;
                                this.Invoke((MethodInvoker)delegate
                                {
                                    strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
                                });
                            }
                            else if (dlgLog.clear_log) //REGISTERS: 6 CLEAR
                            {
                                // Clearing writes the erase constant to the clear register.
                                Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.CLEAR_LOG, Mapa.Mapa.LOG_ERASE_CONSTANT);
                                dlgLog.clear_log = false;
                            }
                            else //REGISTERS: 60 - 63
                            {
                                // Idle polling reads the total and pending counts, each as 32
                                // bits, low word first.
                                ushort[] log_counters = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_LOG_COUNT, 4);  //Actualiza la cantidad de logs
                                dlgLog.log_count = UShortToInt32(log_counters[0], log_counters[1]);
                                dlgLog.log_pending_count = UShortToInt32(log_counters[2], log_counters[3]);
                                connection_worker.ReportProgress((int)BWjob.UPDATE_LOG);
                            }
                            break;

                        case WINDOW_SCRIPT:
                            // Apply takes priority over read here, unlike on the other pages.
                            if (dlgScript.apply_script)
                            {
                                ModbusGenericWrite(ModbusWriteScript);
                                dlgScript.apply_script = false;
                            }
                            else if (dlgScript.update_script) //REGISTERS: 13648 - ...
                            {
                                ModbusGenericRead(ModbusReadScript, (int)BWjob.UPDATE_SCRIPT);
                                dlgScript.update_script = false;
                            }
                            else if (dlgScript.toggle_execution) //RUN/STOP
                            {
                                // Run/stop is inverted from the last polled is_running: a running
                                // script gets 0 and a stopped one gets 1, inside an unlock and
                                // relock.
                                Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, Mapa.Mapa.MODBUS_CONFIG_UNPROTECTED_CONSTANT);
                                if (dlgScript.is_running)
                                {
                                    Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.SCRIPT_EXECUTION, 0);
                                }
                                else
                                {
                                    Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.SCRIPT_EXECUTION, 1);
                                }
                                Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, 0);
                                dlgScript.toggle_execution = false;
                            }
                            else //REGISTERS: 66
                            {
                                ushort[] res = Modbus.ReadInputRegisters(slave_id, (ushort)InputRegisters.SCRIPT_STATUS, 1);
                                // Any non-zero status counts as running.
                                if (res[0] != 0)
                                {
                                    dlgScript.is_running = true;
                                }
                                else
                                {
                                    dlgScript.is_running = false;
                                }

                                connection_worker.ReportProgress((int)BWjob.UPDATE_SCRIPT_STATUS);
                            }
                            break;

                        case WINDOW_SMS:
                            if (dlgSMS.update_sms)
                            {
                                ModbusGenericRead(ModbusReadSMS, (int)BWjob.UPDATE_SMS);
                                dlgSMS.update_sms = false;
                            }
                            else if (dlgSMS.apply_sms)
                            {
                                ModbusGenericWrite(ModbusWriteSMS);
                                dlgSMS.apply_sms = false;
                            }
                            break;
                    }

                    //Update the variables
                    if (dlgScript.dlgVariablesMap.Visible)
                    {
                        // GetFirstFreeAddress gives the register count for the bulk read, and
                        // variables[v.address] below indexes into that block.
                        ushort no_vars = (ushort)dlgScript.GetFirstFreeAddress(dlgScript.dlgVariablesMap.debug_variables);
                        ushort[] variables = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_VARIABLES, no_vars);

                        foreach (var v in dlgScript.dlgVariablesMap.debug_variables)
                        {
                            //write changed variables to the rtu
                            if (v.value_modified)
                            {
                                // An edited value is written and not read back in this cycle; its
                                // flag is cleared first.
                                v.value_modified = false;
                                if (v.Is_bool)
                                {
                                    // Boolean variables change one bit through a mask write. For
                                    // bit 3 the AND mask is 0xFFF7, and the OR value is 0x0008
                                    // when setting or 0 when clearing, so the device keeps every
                                    // other bit of the register.
                                    int mask = 0xFFFF;
                                    int val = 0;
                                    mask = ChangeBit(mask, v.bit, false);
                                    if (v.new_value != 0)
                                    {
                                        val = ChangeBit(val, v.bit, true);
                                    }
                                    Modbus.MaskWriteRegister(slave_id, (ushort)v.modbus_address, (ushort)mask, (ushort)val);
                                }
                                else if (v.Is_16_bits)
                                {
                                    Modbus.WriteSingleRegister(slave_id, (ushort)v.modbus_address, (ushort)v.new_value);
                                }
                                else if (v.Is_32_bits)
                                {
                                    ushort[] value = new ushort[2];
                                    // 32-bit values go low word first: 70 000 is written as 4 464
                                    // then 1.
                                    value[0] = (ushort)(v.new_value & 0xFFFF);
                                    value[1] = (ushort)(v.new_value >> 16);
                                    Modbus.WriteMultipleRegisters(slave_id, (ushort)v.modbus_address, value);
                                }
                            }
                            // read system variables
                            else if (v.system)
                            {
                                ushort[] res;
                                // System variables lie outside the bulk block, so each is read
                                // from its own input or holding register address.
                                if (v.input_register)
                                {
                                    res = Modbus.ReadInputRegisters(slave_id, (ushort)v.modbus_address, (ushort)v.Size_in_registers);
                                }
                                else
                                {
                                    res = Modbus.ReadHoldingRegisters(slave_id, (ushort)v.modbus_address, (ushort)v.Size_in_registers);
                                }

                                if (v.Is_bool)
                                {
                                    v.value = Convert.ToInt16(Bit(res[0], v.bit));
                                }
                                else if (v.Is_16_bits)
                                {
                                    v.value = res[0];
                                }
                                else if (v.Is_32_bits)
                                {
                                    // 32-bit values are rebuilt low word first, as in the write
                                    // path.
                                    v.value = res[0] + (res[1] << 16);
                                }

                            }
                            // read written variables
                            else if (v.Is_bool)
                            {
                                // Written variables come from the bulk read: booleans test their
                                // bit, 16-bit values take one register, and 32-bit values join
                                // two.
                                if (Bit(variables[v.address], v.bit))
                                {
                                    v.value = 1;
                                }
                                else
                                {
                                    v.value = 0;
                                }
                            }
                            else if (v.Is_16_bits)
                            {
                                v.value = variables[v.address];
                            }
                            else if (v.Is_32_bits)
                            {
                                v.value = variables[v.address] + (variables[v.address + 1] << 16);
                            }
                        }
                        connection_worker.ReportProgress((int)BWjob.UPDATE_SCRIPT_VARIABLES);
                    }
                    // Pause between cycles. After any cycle that reaches here, the status strip
                    // returns to connected and the error count resets.
                    Thread.Sleep(50);
                    this.Invoke((MethodInvoker)delegate
                    {
                        strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
                    });
                    num_errors = 0;

                    // Cancellation is honoured only at the end of a good cycle or inside the
                    // catch, so a request in progress always completes first.
                    if (connection_worker.CancellationPending) {
                        break;
                    }

                }
                catch (Exception)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        strip_connection.Text = Properties.Resources.STRIP_CONECTANDO;
                    });
                    // A failed cycle shows the connecting status. Five consecutive failures, or a
                    // pending cancellation, end the worker.
                    num_errors++;
                    if (num_errors > 4 || connection_worker.CancellationPending)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the GUI when the communication routine has finished one cycle and is ready to update the GUI.
        /// </summary>
        private void BW_UpdateUI(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, since ProgressChanged is raised on the thread that started
            // the worker. Each code calls one page method.
            switch (e.ProgressPercentage)
            {
                case (int)BWjob.UPDATE_HOME:
                    dlgHome.UpdateHome();
                    break;

                case (int)BWjob.UPDATE_SOFTWARE_INFO:
                    dlgHome.ConfigToUI_SoftwareInfo();
                    break;
               
                case (int)BWjob.UPDATE_COMMUNICATIONS:
                    dlgCommunications.ConfigToUI_Communications();
                    break;

                case (int)BWjob.UPDATE_MODEM_BT:
                    dlgCommunications.ConfigToUI_Modem_BT_NTP();
                    break;

                case (int)BWjob.UPDATE_MQTT_AND_NTP:
                    dlgCommunications.ConfigToUI_MQTT();
                    break;

                case (int)BWjob.UPDATE_MQTT_STATUS:
                    dlgCommunications.UpdateMQTTStatus();
                    break;

                case (int)BWjob.UPDATE_LORA:
                    dlgCommunications.ConfigToUI_Lora();
                    break;

                case (int)BWjob.UPDATE_IO_CONFIG:
                    dlgIO.ConfigToUI_IO();
                    break;

                case (int)BWjob.UPDATE_IO_STATUS:
                    dlgIO.UpdateIOStatus();
                    break;

                case (int)BWjob.UPDATE_LOG:
                    dlgLog.UpdateLogCount();
                    break;

                case (int)BWjob.ADD_LOG_EVENT:
                    // Only this code carries data: a one-element object array holding the
                    // LogValue.
                    object[] data = (object[])e.UserState;
                    dlgLog.AddLogValue((LogValue)data[0]);
                    break;

                case (int)BWjob.UPDATE_SCRIPT:
                    dlgScript.ConfigToUI_Script(true);
                    break;

                case (int)BWjob.UPDATE_SCRIPT_STATUS:
                    dlgScript.UpdateScriptExecutionState();
                    break;

                case(int)BWjob.UPDATE_SCRIPT_VARIABLES:
                    dlgScript.dlgVariablesMap.UpdateVariables();
                    break;

                case (int)BWjob.UPDATE_SMS:
                    dlgSMS.ConfigToUI_SMS();
                    break;

            }
        }

        /// <summary>
        /// Configures the GUI when the communication task ends.
        /// </summary>
        private void BW_Ended(object sender, RunWorkerCompletedEventArgs e)
        {
            // A deferred close runs first. The link is then closed and the UI returned offline,
            // which also resets configuration.
            if (close_pending)
            {
                Close();
            }
            Modbus.Disconnect();       //Cierra la communication.

            strip_connection.Text = Properties.Resources.STRIP_DESCONECTADO;
            OnlineMode(false);
        }

        #endregion
        #region MODBUS INTERFACE
        /// <summary>
        /// Generic wrapper for the functions that read the info from the controller.
        /// </summary>
        public void ModbusGenericRead(ChangeDelegate function, int progress)
        {
            // Wraps a read with the updating/connected status text and reports the given BWjob
            // code afterwards, so the page refresh runs after configuration is filled. An
            // exception in function skips the report and propagates to the loop's catch.
            this.Invoke((MethodInvoker)delegate
            {
                strip_connection.Text = Properties.Resources.STRIP_UPDATING;
            });
            function();
            connection_worker.ReportProgress(progress);
            this.Invoke((MethodInvoker)delegate
            {
                strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
            });
        }

        /// <summary>
        /// Reads all the configuration data from the controller at once.
        /// </summary>
        public void ModbusReadAll()
        {
            // Reads every group in turn into configuration. The download path uses it, then
            // compiles and serializes.
            ModbusReadSoftwareInfo();
            ModbusReadCommunications();
            ModbusReadModem_BT_NTP();
            ModbusReadMQTT();
            ModbusReadLora();
            ModbusReadScript();
            ModbusReadIO();
            ModbusReadSMS();
        }

        /// <summary>
        /// Reads the configuration data from the Home Page.
        /// </summary>
        public void ModbusReadHome()
        {
            // A pending clock set writes the PC's UTC time as hour, minute, second, day, month,
            // year, the same order read back from registers 40 to 45 below.
            if (dlgHome.set_time)
            {
                DateTime now = DateTime.UtcNow;
                ushort[] date_time_out = new ushort[6];
                date_time_out[0] = (ushort)now.Hour;
                date_time_out[1] = (ushort)now.Minute;
                date_time_out[2] = (ushort)now.Second;
                date_time_out[3] = (ushort)now.Day;
                date_time_out[4] = (ushort)now.Month;
                date_time_out[5] = (ushort)now.Year;
                Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.TIME, date_time_out);
                dlgHome.set_time = false;
            }
            // One 46-register block: 0 firmware, 1–2 battery, 3 model, 4–5 extension modules, 6–12
            // Wi-Fi status, IP, MAC and signal, 13–21 modem status and IP, 22–29 IMEI, 30–37 IMSI,
            // 38 modem signal, 39 modem model, 40–45 date and time.
            ushort[] res = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_FIRMWARE_VERSION, 46);
            int model = res[3];
            // Model codes 0 to 6 map to fixed labels; any other value shows UNKNOWN.
            if (model == 0)
            {
                dlgHome.model_and_firmware = "IP68 PROTO | ";
            }
            else if (model == 1)
            {
                dlgHome.model_and_firmware = "IP68 V0 | ";
            }
            else if (model == 2)
            {
                dlgHome.model_and_firmware = "DIN V0 | ";
            }
            else if (model == 3)
            {
                dlgHome.model_and_firmware = "IP68 V1 | ";
            }
            else if (model == 4)
            {
                dlgHome.model_and_firmware = "DIN V1 | ";
            }
            else if (model == 5)
            {
                dlgHome.model_and_firmware = "IP68 V2 | ";
            }
            else if (model == 6)
            {
                dlgHome.model_and_firmware = "DIN V2 | ";
            }
            else
            {
                dlgHome.model_and_firmware = "UNKNOWN | ";
            }
            // Firmware digits get dots after the first and second digits: 1234 becomes "1.2.34".
            dlgHome.model_and_firmware += res[0].ToString().Insert(1, ".").Insert(3, ".");
            dlgHome.battery_percentage = res[1];
            dlgHome.battery_status = res[2];
            dlgHome.module_ext0 = res[4];
            dlgHome.module_ext1 = res[5];
            dlgHome.wifi_status = res[6];
            // The IPv4 address is two registers, low byte first. The MAC takes three registers,
            // low byte then high byte of each, joined with colons.
            dlgHome.wifi_ip = ConvertIPUshortToString(res, 7);
            dlgHome.wifi_mac = GetLowByte(res[9]).ToString("X2") + ":" + GetHighByte(res[9]).ToString("X2") + ":"
                                + GetLowByte(res[10]).ToString("X2") + ":" + GetHighByte(res[10]).ToString("X2") + ":"
                                + GetLowByte(res[11]).ToString("X2") + ":" + GetHighByte(res[11]).ToString("X2");
            dlgHome.wifi_signal = (short)res[12];
            dlgHome.modem_status = (short)res[13];
            // Eight registers hold the modem address. It prints as IPv6 only if some byte after
            // the fourth is non-zero.
            dlgHome.modem_ip = ConvertIPV6UshortToString(res, 14);
            dlgHome.modem_imei = UshortToString(res, 22, false);
            dlgHome.modem_imsi = UshortToString(res, 30, false);
            dlgHome.modem_signal = (short)res[38];
            dlgHome.modem_model = res[39];
            // Copies the model to the Communications page as well.
            dlgCommunications.modem_model = dlgHome.modem_model;

            // An impossible date from the controller, such as month 0, makes the DateTime
            // constructor throw, and the cycle counts as failed.
            dlgHome.date_time = new DateTime(res[45], res[44], res[43], res[40], res[41], res[42]).ToString();

            // LoRa block: DevEUI text from register 0, then RSSI, SNR and status in registers 9 to
            // 11 as signed values. DevAddr comes from a separate holding block.
            res = Modbus.ReadInputRegisters(slave_id, Mapa.Mapa.IR_LORA_DEVEUI, 12);
            dlgHome.lora_deveui = UshortToString(res, 0, false);
            dlgHome.lora_rssi = (short)res[9];
            dlgHome.lora_snr = (short)res[10];
            dlgHome.lora_status = (short)res[11];

            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_LORA_DEVADDR, 5);
            dlgHome.lora_devaddr = UshortToString(res, 0, false);

        }

        /// <summary>
        /// Reads the configuration data from the program information section of the Home Page.
        /// </summary>
        public void ModbusReadSoftwareInfo()
        {
            // Title and version are NUL-terminated text in two 8-register fields, at 0 and 8.
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_SOFTWARE_INFO_TITLE, 16);
            configuration.info.title = UshortToString(res, 0, false);
            configuration.info.version = UshortToString(res, 8, false);
        }
        /// <summary>
        /// Reads the configuration data from the Communications Page, namely from the Modbus, WIFI and Serial configuration groups.
        /// </summary>
        public void ModbusReadCommunications()
        {
            // Unit id, gateway and TCP port, in the same order ModbusWriteModbus writes them.
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_SLAVE_ID, 3);
            configuration.modbus.slave_id = (byte)res[0];
            configuration.modbus.gateway = res[1];
            configuration.modbus.tcp_port = res[2];

            // AP block: enable flag 0, SSID from 1, password from 17 (16 registers each), hide
            // flag 33.
            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_WIFI_AP_ENABLED, 34);
            configuration.wifi_ap.enabled = Convert.ToBoolean(res[0]);
            configuration.wifi_ap.ssid = UshortToString(res, 1, false);
            configuration.wifi_ap.password = UshortToString(res, 17, false);
            configuration.wifi_ap.hide_ssid = Convert.ToBoolean(res[33]);

            // STA block: enable 0, Ethernet 1, SSID from 2, password from 18, static-IP flag 34,
            // then IP, subnet and gateway as two registers each at 36, 38 and 40.
            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_WIFI_STA_ENABLED, 42);
            configuration.wifi_sta.enabled = Convert.ToBoolean(res[0]);
            configuration.wifi_sta.ethernet = Convert.ToBoolean(res[1]);
            configuration.wifi_sta.ssid = UshortToString(res, 2, false);
            configuration.wifi_sta.password = UshortToString(res, 18, false);
            configuration.wifi_sta.use_static_ip = Convert.ToBoolean(res[34]);
            configuration.wifi_sta.ip = ConvertIPUshortToString(res, 36);
            configuration.wifi_sta.subnet = ConvertIPUshortToString(res, 38);
            configuration.wifi_sta.gateway = ConvertIPUshortToString(res, 40);

            // Baud rate and parity for the first serial port, then the same pair for the second.
            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_SERIAL_EXT0_BAUD_RATE, 4);
            configuration.serial.baud_rate_0 = res[0];
            configuration.serial.parity_0 = res[1];
            configuration.serial.baud_rate_1 = res[2];
            configuration.serial.parity_1 = res[3];
        }
        /// <summary>
        /// Reads the configuration data from the modem, bluetooth y NTP sections of the Communications Page.
        /// </summary>
        public void ModbusReadModem_BT_NTP()
        {
            // Modem block of 57 registers: flags 0–3, network 4, PIN 5, APN at 6, user at 22 and
            // password at 38 (16 registers each), LTE bands in 54–55 low word first, connection
            // flag 56.
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_MODEM_USE_DATA, 57);
            configuration.modem.use_data = Convert.ToBoolean(res[0]);
            configuration.modem.use_sms = Convert.ToBoolean(res[1]);
            configuration.modem.use_gps = Convert.ToBoolean(res[2]);
            configuration.modem.on_at_startup = Convert.ToBoolean(res[3]);
            configuration.modem.network = res[4];
            configuration.modem.pin = (short)res[5];
            configuration.modem.apn = UshortToString(res, 6, false);
            configuration.modem.user = UshortToString(res, 22, false);
            configuration.modem.password = UshortToString(res, 38, false);
            configuration.modem.lte_bands = res[54] + (res[55] << 16);
            configuration.modem.accept_connections = Convert.ToBoolean(res[56]);

            // Bluetooth: mode 0, name from 1, PIN in 12–13 low word first.
            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_BT_ENABLED, 14);
            configuration.bluetooth.enabled = (byte)res[0];
            configuration.bluetooth.name = UshortToString(res, 1, false);
            configuration.bluetooth.pin = res[12] + ((uint)res[13] << 16);
            
            // NTP: interface 0, server text in 1–15, time zone in 16 read back through sbyte, so a
            // stored 0xFFFD becomes −3.
            int n = 0;
            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_NTP_IFACE, 17);
            configuration.ntp.iface = Convert.ToByte(res[n++]);
            configuration.ntp.server = UshortToString(res, n, false);
            n += 15;
            configuration.ntp.timezone = (sbyte)res[n];
        }
        /// <summary>
        /// Reads the configuration data from the MQTT section of the Communications Page.
        /// </summary>
        public void ModbusReadMQTT()
        {
            // MQTT offsets, the same as in the write: iface 0, format 1, URI 2, client id 52, user
            // 102, password 182, telemetry topic 302, attribute topic 362, RPC topic 422, watchdog
            // 482, certificate from 483.
            int length = 1482;
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_MQTT_IFACE, (ushort)length);
            int n = 0;
            configuration.mqtt.iface = Convert.ToByte(res[n++]);
            configuration.mqtt.format = Convert.ToByte(res[n++]);
            configuration.mqtt.uri = UshortToString(res, n, false);
            n += 50;
            configuration.mqtt.client_id = UshortToString(res, n, false);
            n += 50;
            configuration.mqtt.user = UshortToString(res, n, false);
            n += 80;
            configuration.mqtt.password = UshortToString(res, n, false);
            n += 120;
            configuration.mqtt.telemetry_topic = UshortToString(res, n, false);
            n += 60;
            configuration.mqtt.attribute_topic = UshortToString(res, n, false);
            n += 60;
            configuration.mqtt.rpc_topic = UshortToString(res, n, false);
            n += 60;
            configuration.mqtt.wachdog = res[n++];
            configuration.mqtt.certificate = UshortToString(res, n, false);
            n += 1000;
        }
        /// <summary>
        /// Reads the configuration data from the LORA tab of the Communications Page.
        /// </summary>
        public void ModbusReadLora()
        {
            // LoRa offsets, the same as in the write: nine single-register settings at 0–8, then
            // DevAddr 9, AppEUI 14, NwkSKey 23, AppSKey 40 and AppKey 57, for 74 registers in all.
            ushort length = 74;
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_LORA_PWR, length);
            int n = 0;

            configuration.lora.txpwr = Convert.ToByte(res[n++]);
            configuration.lora.dr = Convert.ToByte(res[n++]);
            configuration.lora.adr = Convert.ToBoolean(res[n++]);
            configuration.lora.on_at_startup = Convert.ToBoolean(res[n++]);
            configuration.lora.band = Convert.ToByte(res[n++]);
            configuration.lora.mask = Convert.ToByte(res[n++]);
            configuration.lora.mode = Convert.ToByte(res[n++]);
            configuration.lora.conectionClass = Convert.ToByte(res[n++]);
            configuration.lora.confirm = Convert.ToBoolean(res[n++]);

            configuration.lora.devaddr = UshortToString(res, n, false);
            n += 5;
            configuration.lora.appeui = UshortToString(res, n, false);
            n += 9;
            configuration.lora.nwkskey = UshortToString(res, n, false);
            n += 17;
            configuration.lora.appskey = UshortToString(res, n, false);
            n += 17;
            configuration.lora.appkey = UshortToString(res, n, false);
            n += 17;
        }
        /// <summary>
        /// Reads the configuration data from the script.
        /// </summary>
        public void ModbusReadScript()
        {
            // System variables are refreshed on the UI thread before the script text is replaced.
            this.Invoke((MethodInvoker)delegate { dlgScript.UpdateSystemVariables(); });

            // The register at SCRIPT_SIZE holds the compressed length from CompressString's
            // prefix. A value of 0 means no script is stored.
            int size = Modbus.ReadHoldingRegisters(slave_id, (ushort)HoldingRegisters.SCRIPT_SIZE, 1)[0];
            if (size == 0)
            {
                configuration.script.code = "";
                return;
            }

            // Trace for 301 compressed bytes: 151 data registers are read together with the length
            // register as 152, and 303 bytes (prefix plus data) are handed to DecompressString,
            // which drops the prefix.
            int n_registers = size / 2;
            if (size % 2 != 0)
            {
                n_registers++;
            }

            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, (ushort)HoldingRegisters.SCRIPT_SIZE, (ushort)(n_registers + 1));
            byte[] zip = new byte[size + 2];
            Buffer.BlockCopy(res, 0, zip, 0, zip.Length);
            configuration.script.code = DecompressString(zip);
        }
        /// <summary>
        /// Reads the configuration data from the analog and digital I/O section of the Home Page.
        /// </summary>
        public void ModbusReadIO()
        {
            // Analog input type, 14 debounce values and the two LED settings, in the same
            // 17-register order as ModbusWriteIO.
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_IO_ANALOG_INPUTS_TYPE, 17);
            configuration.io.analog_inputs_type = res[0];
            configuration.io.debounce_input_0 = res[1];
            configuration.io.debounce_input_1 = res[2];
            configuration.io.debounce_input_2 = res[3];
            configuration.io.debounce_input_3 = res[4];
            configuration.io.debounce_input_4 = res[5];
            configuration.io.debounce_input_5 = res[6];
            configuration.io.debounce_input_6 = res[7];
            configuration.io.debounce_input_7 = res[8];
            configuration.io.debounce_input_8 = res[9];
            configuration.io.debounce_input_9 = res[10];
            configuration.io.debounce_input_10 = res[11];
            configuration.io.debounce_input_11 = res[12];
            configuration.io.debounce_input_12 = res[13];
            configuration.io.debounce_input_13 = res[14];
            configuration.io.green_led = Convert.ToByte(res[15]);
            configuration.io.red_led = Convert.ToByte(res[16]);
        }
        /// <summary>
        /// Reads the configuration data from the SMS page of Communications Page.
        /// </summary>
        public void ModbusReadSMS()
        {
            ushort[] res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_SMS_MESSAGES, 300);

            // Messages are NUL-separated text ending in a double NUL. Multi-string decoding keeps
            // the single separators, and the first empty piece after Split ends the list.
            string[] sms_messages = UshortToString(res, 0, true).Split((char)0);
            configuration.sms.messages.Clear();
            foreach (string m in sms_messages)
            {
                if (m.Length == 0)
                {
                    break;
                }
                configuration.sms.messages.Add(m);
            }

            res = Modbus.ReadHoldingRegisters(slave_id, Mapa.Mapa.HR_SMS_PHONES, 41);
            // Five phone fields of 8 registers each, then the incoming-phone setting at 40.
            for (int i = 0; i < 5; i++) //each phone number has 8 registers
            {
                configuration.sms.phones[i]= UshortToString(res, 8 * i, false);
            }

            configuration.sms.incoming = res[40];
        }
        /// <summary>
        /// Generic wrapper for the functions that write the info to the SCADA.
        /// </summary>
        public void ModbusGenericWrite(ChangeDelegate funcion)
        {
            this.Invoke((MethodInvoker)delegate
            {
                strip_connection.Text = Properties.Resources.STRIP_APLICANDO;
            });
            // Every grouped write is bracketed by unlocking HR_PROTECTION with the unprotect
            // constant and relocking it with 0. If funcion throws, the relock write is not reached
            // and the exception goes to the loop's catch.
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, Mapa.Mapa.MODBUS_CONFIG_UNPROTECTED_CONSTANT);
            funcion();
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_PROTECTION, 0);
            this.Invoke((MethodInvoker)delegate
            {
                strip_connection.Text = Properties.Resources.STRIP_CONECTADO;
            });
        }

        /// <summary>
        /// Writes the configuration data to the controller all at once.
        /// </summary>
        public void ModbusWriteAll()
        {
            // Writes the groups unrelated to the link first. In each branch below, the group
            // carrying the current link goes last: serial for a serial link, Bluetooth for a
            // Bluetooth link, and the Wi-Fi groups otherwise.
            ModbusWriteSoftwareInfo();
            ModbusWriteModbus();

            ModbusWriteModem();
            ModbusWriteMQTT();
            ModbusWriteNTP();
            ModbusWriteLora();

            ModbusWriteScript();
            ModbusWriteIO();
            ModbusWriteSMS();

            if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.SERIAL_CONNECTION)
            {
                ModbusWriteBT();
                ModbusWriteWifiAP();
                ModbusWriteWifiSTA();
                ModbusWriteSerial();
            }
            else if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.BLUETOOTH_CONNECTION)
            {
                ModbusWriteWifiAP();
                ModbusWriteWifiSTA();
                ModbusWriteSerial();
                ModbusWriteBT();
            }
            else
            {
                ModbusWriteBT();
                ModbusWriteSerial();
                ModbusWriteWifiAP();
                ModbusWriteWifiSTA();
            }
        }
        /// <summary>
        /// Writes the configuration data from the program information section of the Home Page.
        /// </summary>
        public void ModbusWriteSoftwareInfo()
        {
            ushort[] bytes = new ushort[16];
            // Title and version go into two 8-register fields, then the apply register is set to
            // 1, the pattern every group write follows.
            StringToUshort(configuration.info.title).CopyTo(bytes, 0);
            StringToUshort(configuration.info.version).CopyTo(bytes, 8);
            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_SOFTWARE_INFO_TITLE, bytes);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_SOFTWARE_INFO_APPLY_CHANGES, 1);
        }

        /// <summary>
        /// Writes the configuration data to the Modbus section of the Communications Page.
        /// </summary>
        public void ModbusWriteModbus()
        {
            ushort[] bytes = new ushort[3];
            bytes[0] = (ushort)configuration.modbus.slave_id;
            bytes[1] = (ushort)configuration.modbus.gateway;
            bytes[2] = (ushort)configuration.modbus.tcp_port;
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.MODBUS_SLAVE_ID, bytes);
            // From here on, requests use the new unit id, including the apply command that
            // follows. The Home page is told the new id too.
            slave_id = configuration.modbus.slave_id;
            dlgHome.ChangeSlaveID(configuration.modbus.slave_id);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_MODBUS_APPLY_CHANGES, 1);
        }

        /// <summary>
        /// Writes the configuration data to the WIFI AP tab of the Communications Page.
        /// </summary>
        public void ModbusWriteWifiAP()
        {
            // AP layout: enable 0, SSID 1, password 17 (16 registers each), hide flag 33.
            ushort[] bytes = new ushort[34];
            bytes[0] = Convert.ToUInt16(configuration.wifi_ap.enabled);
            StringToUshort(configuration.wifi_ap.ssid).CopyTo(bytes, 1);
            StringToUshort(configuration.wifi_ap.password).CopyTo(bytes, 17);
            bytes[33] = Convert.ToUInt16(configuration.wifi_ap.hide_ssid);
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.WIFI_AP_ENABLE, bytes);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.WIFI_AP, 1);
        }
        /// <summary>
        /// Writes the configuration data to the WIFI STA tab of the Communications Page.
        /// </summary>
        public void ModbusWriteWifiSTA()
        {
            // STA layout: flags 0–1, SSID 2, password 18, static-IP flag 34, zero at 35, then IP,
            // subnet and gateway as two registers each. An unparsable address is written as
            // 0.0.0.0.
            ushort[] bytes = new ushort[42];
            bytes[0] = Convert.ToUInt16(configuration.wifi_sta.enabled);
            bytes[1] = Convert.ToUInt16(configuration.wifi_sta.ethernet);
            StringToUshort(configuration.wifi_sta.ssid).CopyTo(bytes, 2);
            StringToUshort(configuration.wifi_sta.password).CopyTo(bytes, 18);
            bytes[34] = Convert.ToUInt16(configuration.wifi_sta.use_static_ip);
            bytes[35] = 0;
            ConvertIPStringToUshort(configuration.wifi_sta.ip).CopyTo(bytes, 36);
            ConvertIPStringToUshort(configuration.wifi_sta.subnet).CopyTo(bytes, 38);
            ConvertIPStringToUshort(configuration.wifi_sta.gateway).CopyTo(bytes, 40);
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.WIFI_STA_ENABLE, bytes);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.WIFI_STA, 1);
        }
        /// <summary>
        /// Writes the configuration data to the Serial section of the Communications Page.
        /// </summary>
        public void ModbusWriteSerial()
        {
            ushort[] bytes = new ushort[4];
            bytes[0] = (ushort)configuration.serial.baud_rate_0;
            bytes[1] = (ushort)configuration.serial.parity_0;
            bytes[2] = (ushort)configuration.serial.baud_rate_1;
            bytes[3] = (ushort)configuration.serial.parity_1;
            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_SERIAL_EXT0_BAUD_RATE, bytes);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_SERIAL_APPLY_CHANGES, 1);
        }

        /// <summary>
        /// Writes the configuration data to the modem section of the Communications Page.
        /// </summary>
        public void ModbusWriteModem()
        {
            // Modem layout mirrors ModbusReadModem_BT_NTP. The 32-bit LTE band mask is split low
            // word first.
            ushort[] bytes = new ushort[57];
            bytes[0] = Convert.ToUInt16(configuration.modem.use_data);
            bytes[1] = Convert.ToUInt16(configuration.modem.use_sms);
            bytes[2] = Convert.ToUInt16(configuration.modem.use_gps);
            bytes[3] = Convert.ToUInt16(configuration.modem.on_at_startup);
            bytes[4] = (ushort)configuration.modem.network;
            bytes[5] = (ushort)configuration.modem.pin;
            StringToUshort(configuration.modem.apn).CopyTo(bytes, 6);
            StringToUshort(configuration.modem.user).CopyTo(bytes, 22);
            StringToUshort(configuration.modem.password).CopyTo(bytes, 38);
            bytes[54] = (ushort)(configuration.modem.lte_bands & 0xFFFF);
            bytes[55] = (ushort)((configuration.modem.lte_bands & 0xFFFF0000) >> 16);
            bytes[56] = Convert.ToUInt16(configuration.modem.accept_connections);
            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_MODEM_USE_DATA, bytes);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_MODEM_APPLY_CHANGES, 1);
        }

        /// <summary>
        /// Writes the configuration data to the Bluetooth section of the Communications Page.
        /// </summary>
        public void ModbusWriteBT()
        {
            // Bluetooth layout: mode 0, name from 1, PIN in 12–13 low word first.
            ushort[] bytes = new ushort[14];
            bytes[0] = configuration.bluetooth.enabled;
            StringToUshort(configuration.bluetooth.name).CopyTo(bytes, 1);
            bytes[12] = (ushort)(configuration.bluetooth.pin & 0xFFFF);
            bytes[13] = (ushort)((configuration.bluetooth.pin & 0xFFFF0000)>>16);
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.BT_MODE, bytes);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.BT_APPLY, 1);
        }

        /// <summary>
        /// Writes the configuration data to the MQTT section of the Communications Page.
        /// </summary>
        public void ModbusWriteMQTT()
        {
            int n = 0;
            // MQTT layout mirrors ModbusReadMQTT. Each text is copied with its NUL at a fixed
            // offset, and the 1482-register block goes out in one request.
            ushort[] bytes = new ushort[1482];
            bytes[n++] = configuration.mqtt.iface;
            bytes[n++] = configuration.mqtt.format;
            StringToUshort(configuration.mqtt.uri).CopyTo(bytes, n);
            n += 50;
            StringToUshort(configuration.mqtt.client_id).CopyTo(bytes, n);
            n += 50;
            StringToUshort(configuration.mqtt.user).CopyTo(bytes, n);
            n += 80;
            StringToUshort(configuration.mqtt.password).CopyTo(bytes, n);
            n += 120;
            StringToUshort(configuration.mqtt.telemetry_topic).CopyTo(bytes, n);
            n += 60;
            StringToUshort(configuration.mqtt.attribute_topic).CopyTo(bytes, n);
            n += 60;
            StringToUshort(configuration.mqtt.rpc_topic).CopyTo(bytes, n);
            n += 60;
            bytes[n++] = configuration.mqtt.wachdog;
            StringToUshort(configuration.mqtt.certificate).CopyTo(bytes, n);
            n += 1000;
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.MQTT_IFACE, bytes);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.MQTT_APPLY, 1);
        }
        /// <summary>
        /// Writes the configuration data to the NTP section of the Communications Page.
        /// </summary>
        public void ModbusWriteNTP()
        {
            int n = 0;
            ushort[] bytes = new ushort[17];
            bytes[n++] = configuration.ntp.iface;
            StringToUshort(configuration.ntp.server).CopyTo(bytes, n);
            n += 15;
            // The signed time zone is stored as its 16-bit pattern: −3 becomes 0xFFFD, which
            // ModbusReadModem_BT_NTP reads back as −3.
            bytes[n] = (ushort)configuration.ntp.timezone;
            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_NTP_IFACE, bytes);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_NTP_APPLY_CHANGES, 1);
        }
        /// <summary>
        /// Writes the configuration data to the LORA tab of the Communications Page.
        /// </summary>
        public void ModbusWriteLora()
        {
            int n = 0;
            // LoRa layout mirrors ModbusReadLora: nine settings, then five NUL-terminated
            // addresses and keys at fixed offsets.
            ushort[] bytes = new ushort[74];

            bytes[n++] = (ushort)configuration.lora.txpwr;
            bytes[n++] = (ushort)configuration.lora.dr;
            bytes[n++] = Convert.ToUInt16(configuration.lora.adr);
            bytes[n++] = Convert.ToUInt16(configuration.lora.on_at_startup);
            bytes[n++] = (ushort)configuration.lora.band;
            bytes[n++] = (ushort)configuration.lora.mask;
            bytes[n++] = (ushort)configuration.lora.mode;
            bytes[n++] = (ushort)configuration.lora.conectionClass;
            bytes[n++] = Convert.ToUInt16(configuration.lora.confirm);

            StringToUshort(configuration.lora.devaddr).CopyTo(bytes, n);
            n += 5;
            StringToUshort(configuration.lora.appeui).CopyTo(bytes, n);
            n += 9;
            StringToUshort(configuration.lora.nwkskey).CopyTo(bytes, n);
            n += 17;
            StringToUshort(configuration.lora.appskey).CopyTo(bytes, n);
            n += 17;
            StringToUshort(configuration.lora.appkey).CopyTo(bytes, n);
            n += 17;
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.LORA_TXPWR, bytes);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.LORA_APPLY, 1);
        }
        /// <summary>
        /// Writes the configuration data to the script.
        /// </summary>
        public void ModbusWriteScript()
        {
            try
            {
                // The script is stopped before its code is replaced.
                Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.SCRIPT_EXECUTION, 0);

                ushort running;
                TimeSpan maxTime = TimeSpan.FromSeconds(10);
                // Polls the status every 200 ms until it reads 0. The loop always pauses once and
                // reads again before it can exit, and after 10 s a TimeoutException aborts the
                // write.
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                running = Modbus.ReadInputRegisters(slave_id, (ushort)InputRegisters.SCRIPT_STATUS, 1)[0];
                do
                {
                    Thread.Sleep(200);
                    if (sw.Elapsed > maxTime)
                    {
                        throw new TimeoutException("Timeout");
                    }
                    running = Modbus.ReadInputRegisters(slave_id, (ushort)InputRegisters.SCRIPT_STATUS, 1)[0];
                } while (running != 0);

                int i = 0;
                byte[] data = new byte[16000];
                // Instructions are 1 to 4 bytes each, laid end to end in a 16 000-byte buffer.
                // Lengths 3 and 2 give 5 bytes, rounded up to 6 and packed into 3 registers, with
                // the earlier byte low.
                foreach (Instruction b in configuration.script.asm)
                {
                    data[i++] = b.byte0;
                    if (b.length > 1)
                    {
                        data[i++] = b.byte1;
                    }
                    if (b.length > 2)
                    {
                        data[i++] = b.byte2;
                    }
                    if (b.length > 3)
                    {
                        data[i++] = b.byte3;
                    }
                }
                if (i % 2 != 0)
                {
                    i++;
                }
                ushort[] asm = new ushort[i / 2];
                for (int j = 0; j < i; j += 2)
                {
                    asm[j / 2] = (ushort)(data[j] + (data[j + 1] << 8));
                }

                // Compiled code goes first, then the compressed source at SCRIPT_SIZE, then the
                // tables, and the apply command last.
                Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.SCRIPT_CALCULATION, asm);

                byte[] zip = CompressString(configuration.script.code);
                // 303 bytes from CompressString need 152 registers; the last register's high byte
                // stays 0.
                int n_registers = zip.Length / 2;
                if (zip.Length % 2 != 0)
                {
                    n_registers++;
                }
                asm = new ushort[n_registers];


                Buffer.BlockCopy(zip, 0, asm, 0, zip.Length);
                Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.SCRIPT_SIZE, asm);

                ModbusWriteNamedVariables();
                ModbusWriteCalendarVariables();
                ModbusWriteSlaves();
                ModbusWriteQueries();

                Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_SCRIPT_APPLY_CHANGES, 1);
            }
            catch (Exception ex)
            {
                // Shows the error and rethrows, so ModbusGenericWrite's caller sees the failure
                // too.
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(ex.ToString()); });
                throw;
            }
        }
        /// <summary>
        /// Writes the configuration data to the script (from the function related to the named variables).
        /// </summary>
        public void ModbusWriteNamedVariables()
        {
            // Entries of 24 bytes (12 registers): address low then high, type, length, rows,
            // columns, then the UTF-8 name with a NUL from byte 6. The block has room for the
            // entries plus one terminator, capped at 50 entries.
            ushort[] bytes = new ushort[Math.Min(50, configuration.script.named.Count + 1) * 12];
            int index = 0;
            byte[] variable = new byte[24];
            foreach (NamedVariable v in configuration.script.named)
            {
                variable[0] = GetLowByte(v.address);
                variable[1] = GetHighByte(v.address);
                variable[2] = v.var_type;
                variable[3] = v.length;
                variable[4] = v.rows;
                variable[5] = v.columns;
                string text = v.name + (char)0;
                System.Text.Encoding.UTF8.GetBytes(text.ToCharArray()).CopyTo(variable, 6);
                ByteToUshort(variable).CopyTo(bytes, index * 12);
                index++;
            }
            // Below 50 entries, a terminator with its first six bytes zeroed follows. With 3
            // variables the block is 48 registers, and the terminator fills registers 36–47.
            if (index < 50)
            {
                variable[0] = 0;
                variable[1] = 0;
                variable[2] = 0;
                variable[3] = 0;
                variable[4] = 0;
                variable[5] = 0;
                ByteToUshort(variable).CopyTo(bytes, index * 12);
                index++;
            }
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.VARIABLES, bytes);
        }
        /// <summary>
        /// Writes the configuration data to the script (from the function related to the calendar variables).
        /// </summary>
        public void ModbusWriteCalendarVariables()
        {
            // Entries of 26 bytes (13 registers): address, type, 1, four zeros, then the UTF-8
            // name with a NUL from byte 8. Up to 20 entries fit, plus a terminator with a zeroed
            // header.
            ushort[] bytes = new ushort[Math.Min(20, configuration.script.calendar.Count + 1) * 13];
            int index = 0;
            byte[] variable = new byte[26];
            foreach (CalendarVariable v in configuration.script.calendar)
            {
                variable[0] = GetLowByte(v.address);
                variable[1] = GetHighByte(v.address);
                variable[2] = v.var_type;
                variable[3] = 1;
                variable[4] = 0;
                variable[5] = 0;
                variable[6] = 0;
                variable[7] = 0;
                string text = v.name + (char)0;
                System.Text.Encoding.UTF8.GetBytes(text.ToCharArray()).CopyTo(variable, 8);
                ByteToUshort(variable).CopyTo(bytes, index * 13);
                index++;
            }
            if (index < 20)
            {
                variable[0] = 0;
                variable[1] = 0;
                variable[2] = 0;
                variable[3] = 0;
                ByteToUshort(variable).CopyTo(bytes, index * 13);
                index++;
            }
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.CALENDAR_VARIABLES, bytes);
        }
        /// <summary>
        /// Writes the configuration data to the script (from the function related to the queries).
        /// </summary>
        public void ModbusWriteQueries()
        {
            ushort[] bytes;
            // Four registers per query: slave index low and block high, offset, length low and
            // type high, address. Below 200 queries one more entry with slave index 255 marks the
            // end: 2 queries give 12 registers, with register 8 holding 0x00FF.
            if (configuration.script.queries.Count == 200)
            {
                bytes = new ushort[200 * 4];
            }
            else
            {
                bytes = new ushort[4 * (configuration.script.queries.Count + 1)];
            }

            int index = 0;
            foreach (Query query in configuration.script.queries)
            {
                bytes[index] = SetLowByte(bytes[index], query.slave_index);
                bytes[index] = SetHighByte(bytes[index], query.block);
                bytes[index + 1] = query.offset;
                bytes[index + 2] = SetLowByte(bytes[index + 2], query.length);
                bytes[index + 2] = SetHighByte(bytes[index + 2], query.var_type);
                bytes[index + 3] = query.address;
                index += 4;
            }

            if (configuration.script.queries.Count != 200)
            {
                bytes[index] = SetLowByte(bytes[index], 255);
            }

            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.QUERIES, bytes);
        }
        /// <summary>
        /// Writes the configuration data to the script (from the function related to the slaves).
        /// </summary>
        public void ModbusWriteSlaves()
        {
            // All 32 slots of 6 registers are always written; slots with no slave stay zero.
            ushort[] bytes = new ushort[32 * 6];
            int index = 0;
            for (int i = 0; i < 32; i++)
            {
                bytes[index] = SetLowByte(bytes[index], 0);
                index += 6;
            }
            index = 0;
            foreach (Slave slave in configuration.script.slaves)
            {
                // Slot layout: interface low and unit id high, period low and encoding high, six
                // address bytes in three registers, then the port.
                bytes[index] = SetLowByte(bytes[index], slave.iface);
                bytes[index] = SetHighByte(bytes[index], slave.slave_id);
                bytes[index + 1] = SetLowByte(bytes[index + 1], slave.period);
                bytes[index + 1] = SetHighByte(bytes[index + 1], slave.encoding);
                bytes[index + 2] = SetLowByte(bytes[index + 2], slave.ip[0]);
                bytes[index + 2] = SetHighByte(bytes[index + 2], slave.ip[1]);
                bytes[index + 3] = SetLowByte(bytes[index + 3], slave.ip[2]);
                bytes[index + 3] = SetHighByte(bytes[index + 3], slave.ip[3]);
                bytes[index + 4] = SetLowByte(bytes[index + 4], slave.ip[4]);
                bytes[index + 4] = SetHighByte(bytes[index + 4], slave.ip[5]);
                bytes[index + 5] = slave.port;
                index += 6;
            }
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.SLAVE_IFACE, bytes);
        }
        /// <summary>
        /// Writes the configuration data to the analog and digital I/O section of the Home Page.
        /// </summary>
        public void ModbusWriteIO()
        {
            // Same 17-register order as ModbusReadIO, followed by the apply command.
            ushort[] out_data = new ushort[17];
            out_data[0] = (ushort)configuration.io.analog_inputs_type;
            out_data[1] = (ushort)configuration.io.debounce_input_0;
            out_data[2] = (ushort)configuration.io.debounce_input_1;
            out_data[3] = (ushort)configuration.io.debounce_input_2;
            out_data[4] = (ushort)configuration.io.debounce_input_3;
            out_data[5] = (ushort)configuration.io.debounce_input_4;
            out_data[6] = (ushort)configuration.io.debounce_input_5;
            out_data[7] = (ushort)configuration.io.debounce_input_6;
            out_data[8] = (ushort)configuration.io.debounce_input_7;
            out_data[9] = (ushort)configuration.io.debounce_input_8;
            out_data[10] = (ushort)configuration.io.debounce_input_9;
            out_data[11] = (ushort)configuration.io.debounce_input_10;
            out_data[12] = (ushort)configuration.io.debounce_input_11;
            out_data[13] = (ushort)configuration.io.debounce_input_12;
            out_data[14] = (ushort)configuration.io.debounce_input_13;
            out_data[15] = configuration.io.green_led;
            out_data[16] = configuration.io.red_led;
            Modbus.WriteMultipleRegisters(slave_id, (ushort)HoldingRegisters.ANALOG_INPUTS_TYPE, out_data);
            Modbus.WriteSingleRegister(slave_id, (ushort)HoldingRegisters.IO_APPLY, 1);
        }

        /// <summary>
        /// Writes the configuration data to the SMS section of the Communications Page, from the SMS alarms and the phone numbers.
        /// </summary>
        public void ModbusWriteSMS()
        {
            // Each message is followed by a NUL and StringToUshort adds one more, so the block
            // ends in a double NUL. "Hi" and "Yo" give 7 characters in 4 registers, the layout
            // ModbusReadSMS splits.
            string data = "";
            foreach (string message in configuration.sms.messages)
            {
                data += message + (char)0;
            }

            ushort[] res = StringToUshort(data);
            Modbus.WriteMultipleRegisters(slave_id, Mapa.Mapa.HR_SMS_MESSAGES, res);
            // Each phone goes to its own 8-register field, and only as many registers as the
            // number needs are written.
            for (int i = 0; i < 5; i++)
            {
                res = StringToUshort(configuration.sms.phones[i]);
                Modbus.WriteMultipleRegisters(slave_id, (ushort)(Mapa.Mapa.HR_SMS_PHONES + 8 * i), res);
            }
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_SMS_INCOMING_PHONES, (ushort)configuration.sms.incoming);
            Modbus.WriteSingleRegister(slave_id, Mapa.Mapa.HR_SMS_APPLY_CHANGES, 1);
        }

        /// <summary>
        /// Updates the program to display the appropriate buttons and information dependeing on the controller state (online "connected to the controller" / offline "not connected to the controller")
        /// </summary>
        /// <param name="online"></param>
        private void OnlineMode(bool online)
        {
            is_connected = online;

            if (online)
            {
                // Depending on the link type, the strip shows the port and baud rate, the TCP
                // address, the Bluetooth device name or Telemetry+. Offline it is blank.
                if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.SERIAL_CONNECTION)
                {
                    strip_port.Text = Modbus.connection.serial_port + " : " + Modbus.connection.baud_rate;
                }
                else if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.TCP_CONNECTION)
                {
                    strip_port.Text = "TCP/IP : " + Modbus.connection.ip;
                }
                else if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.BLUETOOTH_CONNECTION)
                {
                    strip_port.Text = "Bluetooth : " + Modbus.connection.device_name;
                }
                else if (Modbus.connection.connection_type == ModbusInterface.ConnectionType.TELEMETRY_CONNECTION)
                {
                    strip_port.Text = "Telemetry+";
                }
            }
            else
            {
                strip_port.Text = "";
            }

            // Every page is switched together, so their controls match the link state.
            dlgHome.OnlineMode(online);
            dlgIO.OnlineMode(online);
            dlgCommunications.OnlineMode(online);
            dlgLog.OnlineMode(online);
            dlgSMS.OnlineMode(online);
            dlgScript.OnlineMode(online);

            // Online, the open and save buttons become upload and download, and connect becomes
            // disconnect. Offline, the roles swap back.
            if (online)
            {
                tool_connect.Image = Properties.Resources.desconectar;
                tool_connect.ImgNormal = Properties.Resources.desconectar;
                tool_connect.ImgHover = Properties.Resources.desconectar_ac;
                tool_connect.ImgClick = Properties.Resources.desconectar_pr;

				tool_tip.SetToolTip(tool_connect, Properties.Resources.Global_disconnect);

                tool_open_load.Image = Properties.Resources.cargar;
                tool_open_load.ImgNormal = Properties.Resources.cargar;
                tool_open_load.ImgHover = Properties.Resources.cargar_ac;
                tool_open_load.ImgClick = Properties.Resources.cargar_pr;
                tool_tip.SetToolTip(tool_open_load, Properties.Resources.Global_upload);

                tool_save_download.Image = Properties.Resources.descargar;
                tool_save_download.ImgNormal = Properties.Resources.descargar;
                tool_save_download.ImgHover = Properties.Resources.descargar_ac;
                tool_save_download.ImgClick = Properties.Resources.descargar_pr;
                tool_tip.SetToolTip(tool_save_download, Properties.Resources.Global_download);
            }
            else
            {
                tool_connect.Image = Properties.Resources.conectar;
                tool_connect.ImgNormal = Properties.Resources.conectar;
                tool_connect.ImgHover = Properties.Resources.conectar_ac;
                tool_connect.ImgClick = Properties.Resources.conectar_pr;

                tool_tip.SetToolTip(tool_connect, Properties.Resources.Global_connect);

                tool_open_load.Image = Properties.Resources.abrir;
                tool_open_load.ImgNormal = Properties.Resources.abrir;
                tool_open_load.ImgHover = Properties.Resources.abrir_ac;
                tool_open_load.ImgClick = Properties.Resources.abrir_pr;
                tool_tip.SetToolTip(tool_open_load, Properties.Resources.Global_open);

                tool_save_download.Image = Properties.Resources.guardar;
                tool_save_download.ImgNormal = Properties.Resources.guardar;
                tool_save_download.ImgHover = Properties.Resources.guardar_ac;
                tool_save_download.ImgClick = Properties.Resources.guardar_pr;
                tool_tip.SetToolTip(tool_save_download, Properties.Resources.Global_save);
            }
            // Always ends on the Home page with a fresh configuration shown on every page, so
            // unsaved page values are lost at each switch.
            tool_home.PerformClick();
            configuration = new Configuration();
            ConfigToUIAll();
        }
        #endregion
        #region AUXILIARES
        public static int UShortToInt32(ushort low, ushort high)
        {
            // Joins two registers low word first: low 2 and high 1 give 65 538.
            return ((int)low + ((int)high << 16));
        }

        public static long UShortToInt64(ushort low0, ushort high0, ushort low1, ushort high1)
        {
            // Same as UShortToInt32 for four registers, lowest first.
            return ((long)low0 + ((long)high0 << 16) + ((long)low1 << 32) + ((long)high1 << 48));
        }

        public static ushort[] Int32ToUShort(int dato)
        {
            ushort[] shDatos = new ushort[2];

            // Splits low word first: 70 000 becomes 4 464 and 1. A negative value keeps its sign
            // bits in the high word.
            shDatos[0] = (ushort)(dato & 0xFFFF);
            shDatos[1] = (ushort)(dato >> 16);

            return shDatos;
        }

        public static ushort[] StringToUshort(string sDatos)
        {
            sDatos += '\0';
            //Add trailing 0 to indicate the end of the string

            char[] cDatos = sDatos.ToCharArray();
            // Packs two characters per register, the first one low: "ABC" becomes 0x4241 and
            // 0x0043. An empty string becomes one zero register.
            int numeroDatos = cDatos.Length / 2;

            if (cDatos.Length % 2 != 0)
            {
                numeroDatos += 1;
            }

            ushort[] shDatos = new ushort[numeroDatos];
            for (int i = 0; i < cDatos.Length; i += 2)
            {
                shDatos[i / 2] = cDatos[i];
                if (i != cDatos.Length - 1)
                {
                    shDatos[i / 2] += (ushort)(cDatos[i + 1] << 8);
                }
            }
            return shDatos;
        }

        public static string UshortToString(ushort[] shData, int startIndex, bool multiString)
        {
            string sDatos = "";

            // Each register yields its low byte, then its high byte, as a character. Single mode
            // stops at the first zero byte. Multi mode stops at the second zero in a row and keeps
            // single zeros, so bytes H, i, 0, Y, o, 0, 0 give "Hi\0Yo\0".
            int trailing_zeros_to_break = 0;
            for (int i = startIndex; i < shData.Length; i++)
            {
                var ns = shData[i];
                char c = Convert.ToChar(ns & 0xFF);
                if (c == 0)
                {
                    trailing_zeros_to_break++;
                }
                else
                {
                    trailing_zeros_to_break = 0;
                }
                if ((multiString && trailing_zeros_to_break == 2) || (!multiString && trailing_zeros_to_break == 1))
                {
                    break;
                }
                sDatos += c.ToString();

                c = Convert.ToChar((ns & 0xFF00) >> 8);
                if (c == 0)
                {
                    trailing_zeros_to_break++;
                }
                else
                {
                    trailing_zeros_to_break = 0;
                }
                if ((multiString && trailing_zeros_to_break == 2) || (!multiString && trailing_zeros_to_break == 1))
                {
                    break;
                }
                sDatos += c.ToString();
            }
            return sDatos;
        }

        public static byte[] UshortToByte(ushort[] shData)
        {
            // Low byte first for each register, matching the packing used throughout.
            byte[] bytes = new byte[shData.Length * 2];
            int n = 0;
            foreach (var v in shData)
            {
                bytes[n++] = GetLowByte(v);
                bytes[n++] = GetHighByte(v);
            }
            return bytes;
        }

        public static ushort[] ByteToUshort(byte[] sDatos)
        {
            // An odd byte count returns null rather than padding.
            if (sDatos.Length % 2 != 0)
            {
                return null;
            }
            ushort[] shDatos = new ushort[sDatos.Length / 2];
            for (int i = 0; i < sDatos.Length; i += 2)
            {
                shDatos[i / 2] = (ushort)(sDatos[i] + (sDatos[i + 1] << 8));
            }
            return shDatos;
        }

        public static float[] UshortToFloat(ushort[] shData)
        {
            // Two registers form one float, low word first: 0x0000 then 0x3F80 give 1.0 on a
            // little-endian machine. An odd trailing register is ignored.
            float[] fData = new float[shData.Length / 2];
            for (int i = 0; i < fData.Length; i++)
            {
                byte[] aux = new byte[4];
                BitConverter.GetBytes(shData[2 * i]).CopyTo(aux, 0);
                BitConverter.GetBytes(shData[2 * i + 1]).CopyTo(aux, 2);
                fData[i] = BitConverter.ToSingle(aux, 0);
            }
            return fData;
        }

        public static ushort[] FloatToUshort(float[] fDatos)
        {
            // Inverse of UshortToFloat: each float becomes two registers, low word first.
            ushort[] shDatos = new ushort[fDatos.Length * 2];
            for (int i = 0; i < fDatos.Length; i++)
            {
                byte[] aux = BitConverter.GetBytes(fDatos[i]);
                shDatos[2 * i] = BitConverter.ToUInt16(aux, 0);
                shDatos[2 * i + 1] = BitConverter.ToUInt16(aux, 2);
            }
            return shDatos;
        }

        public static ushort[] GetUshortRange(ushort[] shData, int nStartIndex, int nCount)
        {
            // Copies nCount registers starting at nStartIndex; the range must lie inside the
            // array.
            ushort[] shSubdatos = new ushort[nCount];
            for (int i = 0; i < nCount; i++)
            {
                shSubdatos[i] = shData[nStartIndex + i];
            }
            return shSubdatos;
        }

        public static bool IsIPAddress(string ip)
        {
            IPAddress dummy;
            return IPAddress.TryParse(ip, out dummy);
        }

        public static bool IsMACAddress(string mac)
        {
            try
            {
                PhysicalAddress.Parse(mac);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string ConvertIPUshortToString(ushort[] shIP, int startIndex)
        {
            string ip = GetLowByte(shIP[startIndex]).ToString() + ".";
            ip += GetHighByte(shIP[startIndex]).ToString() + ".";
            ip += GetLowByte(shIP[startIndex + 1]).ToString() + ".";
            ip += GetHighByte(shIP[startIndex + 1]).ToString();
            if (ip == "0.0.0.0")
            {
                return "";
            }
            return ip;
        }

        public static string ConvertIPV6UshortToString(ushort[] shIP, int startIndex)
        {
            byte[] ip = new byte[16];
            int j = 0;
            for (int i = 0; i < 16; i += 2)
            {
                ip[i] = GetLowByte(shIP[startIndex + j]);
                ip[i + 1] = GetHighByte(shIP[startIndex + j]);
                j++;
            }
            bool ipv6 = false;
            for (int i = 4; i < 16; i++)
            {
                if (ip[i] != 0)
                {
                    ipv6 = true;
                }
            }
            if (ipv6)
            {
                return new IPAddress(ip).ToString();
            }
            return new IPAddress(new byte[] { ip[0], ip[1], ip[2], ip[3] }).ToString();
        }

        public static ushort[] ConvertIPStringToUshort(string sIP)
        {
            ushort[] shIP = new ushort[2];
            try
            {
                byte[] ip = IPAddress.Parse(sIP).GetAddressBytes();
                shIP[1] = SetHighByte(shIP[1], ip[3]);
                shIP[1] = SetLowByte(shIP[1], ip[2]);
                shIP[0] = SetHighByte(shIP[0], ip[1]);
                shIP[0] = SetLowByte(shIP[0], ip[0]);
            }
            catch
            {
                shIP[0] = 0;
                shIP[1] = 0;
            }
            return shIP;
        }

        public string ConvertMACUshortToString(ushort[] shMAC, int startIndex)
        {
            // Four registers, low byte first, printed as 16 hex digits with no separators.
            string mac = GetLowByte(shMAC[startIndex]).ToString("X2") + GetHighByte(shMAC[startIndex]).ToString("X2")
                    + GetLowByte(shMAC[startIndex + 1]).ToString("X2") + GetHighByte(shMAC[startIndex + 1]).ToString("X2")
                    + GetLowByte(shMAC[startIndex + 2]).ToString("X2") + GetHighByte(shMAC[startIndex + 2]).ToString("X2")
                    + GetLowByte(shMAC[startIndex + 3]).ToString("X2") + GetHighByte(shMAC[startIndex + 3]).ToString("X2");
            return mac;
        }

        public ushort[] ConvertMACStringToUshort(string sMAC)
        {
            ushort[] shMAC = new ushort[4];
            try
            {
                // The hex text is parsed as a 64-bit number, and its bytes are placed so that
                // ConvertMACUshortToString gives the same text back: "0011223344556677"
                // round-trips on a little-endian machine. Bad input gives four zero registers.
                byte[] mac = BitConverter.GetBytes(Convert.ToUInt64(sMAC, 16));
                shMAC[3] = SetHighByte(shMAC[3], mac[0]);
                shMAC[3] = SetLowByte(shMAC[3], mac[1]);
                shMAC[2] = SetHighByte(shMAC[2], mac[2]);
                shMAC[2] = SetLowByte(shMAC[2], mac[3]);
                shMAC[1] = SetHighByte(shMAC[1], mac[4]);
                shMAC[1] = SetLowByte(shMAC[1], mac[5]);
                shMAC[0] = SetHighByte(shMAC[0], mac[6]);
                shMAC[0] = SetLowByte(shMAC[0], mac[7]);
            }
            catch
            {
                shMAC[0] = 0;
                shMAC[1] = 0;
                shMAC[2] = 0;
                shMAC[3] = 0;
            }
            return shMAC;
        }

        public static bool Bit(int data, int bit)
        {
            // Tests one bit: bit 3 of 0x0008 is true.
            return (data & (1 << bit)) != 0;
        }

        public static int IntBit(int data, int bit)
        {
            return (data & (1 << bit)) != 0 ? 1 : 0;
        }

        public static int ChangeBit(int data, int bit, bool value)
        {
            // ChangeBit(0xFFFF, 3, false) gives 0xFFF7, and ChangeBit(0, 3, true) gives 0x0008.
            if (value)
            {
                return data | (1 << bit); // forces nth bit of x to be 1
            }
            else
            {
                return data & ~(1 << bit); // forces nth bit of x to be 0
            }
        }

        public static byte GetLowByte(ushort data)
        {
            // Low and high bytes of a register: 0x12AB gives 0xAB and 0x12.
            return Convert.ToByte(data & 0xFF);
        }

        public static byte GetHighByte(ushort data)
        {
            return Convert.ToByte((data & 0xFF00) >> 8);
        }

        public static ushort SetLowByte(ushort data, byte b)
        {
            // Replaces one byte and keeps the other: SetLowByte(0x12AB, 0xCD) is 0x12CD and
            // SetHighByte(0x12AB, 0xCD) is 0xCDAB.
            data &= 0xFF00;
            data |= b;
            return data;
        }

        public static ushort SetHighByte(ushort data, byte b)
        {
            data &= 0x00FF;
            data |= Convert.ToUInt16(b << 8);
            return data;
        }

        public static byte[] CompressString(string text)
        {
            // UTF-8 text is gzip-compressed. Disposing the gzip stream flushes its end before
            // ToArray reads the data, and leaveOpen keeps memoryStream usable afterwards.
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
            var memoryStream = new MemoryStream();
            using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
            {
                gZipStream.Write(buffer, 0, buffer.Length);
            }

            byte[] zip_data = memoryStream.ToArray();
            byte[] zip_data_0 = new byte[zip_data.Length + 2];
            Buffer.BlockCopy(zip_data, 0, zip_data_0, 2, zip_data.Length);
            // A 2-byte length prefix, the low two bytes of the length, precedes the data, so 301
            // bytes of gzip become 303.
            Buffer.BlockCopy(BitConverter.GetBytes(zip_data.Length), 0, zip_data_0, 0, 2);
            return zip_data_0;
        }

        public static string DecompressString(byte[] gZipBuffer)
        {
            // Drops the 2-byte prefix before decompressing; the input must hold at least the
            // prefix.
            byte[] gZipBuffer_0 = new byte[gZipBuffer.Length - 2];
            Buffer.BlockCopy(gZipBuffer, 2, gZipBuffer_0, 0, gZipBuffer_0.Length);

            using (var memoryStream = new MemoryStream(gZipBuffer_0))
            {
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress, true))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        gZipStream.CopyTo(outputStream);
                        return System.Text.Encoding.UTF8.GetString(outputStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Checks if two configuration objects are the same to ensure the user is aware that it is overwriting the current configuration.
        /// </summary>
        public bool Compare(Configuration Obj1, Configuration Obj2)
        {
            // Two nulls are equal. Otherwise both objects get CreateJsonData and their indented
            // JSON texts are compared, so the call also updates both objects' JSON data.
            if (Obj1 == null && Obj2 == null)
            {
                return true;
            }

            Obj1.CreateJsonData();
            Obj2.CreateJsonData();
            var content1 = JsonConvert.SerializeObject(Obj1, Formatting.Indented);
            var content2 = JsonConvert.SerializeObject(Obj2, Formatting.Indented);

            return (content1 == content2);
        }

        /// <summary>
        /// Auxiliary function to read a line from the incomming port
        /// </summary>
        private String StreamReadLine(Stream inputStream)
        {
            int next_char;
            string data = "";
            // Reads one byte at a time until '\n', dropping '\r'. A -1 from the stream makes it
            // sleep 1 ms and retry, so it returns only on a newline.
            while (true)
            {
                next_char = inputStream.ReadByte();
                if (next_char == '\n')
                {
                    break;
                }
                if (next_char == '\r')
                {
                    continue;
                }
                if (next_char == -1)
                {
                    Thread.Sleep(1);
                    continue;
                };
                data += Convert.ToChar(next_char);
            }
            return data;
        }

        /// <summary>
        /// Shows a dialog for entering security code
        /// </summary>
        private static DialogResult ShowInputSecurityCodeDialog(ref string input, string title)
        {
            if (Application.OpenForms[0].InvokeRequired) //asked by the connection worker: the box is made and shown on the UI thread
            {
                // A ref parameter can't be used inside a lambda, so the text goes through this
                // local and is copied back after the UI-thread call returns.
                string text = input;
                DialogResult shown = (DialogResult)Application.OpenForms[0].Invoke((Func<DialogResult>)(() => ShowInputSecurityCodeDialog(ref text, title)));
                input = text;
                return shown;
            }

            // 250 × 70 client area: a masked text box across the top, with OK and Cancel at the
            // bottom right. Enter and Escape map to those two buttons.
            Size size = new Size(250, 70);
            Form inputBox = new Form()
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ClientSize = size,
                StartPosition = FormStartPosition.CenterParent,
                Text = title
            };

            TextBox textBox = new TextBox
            {
                Size = new Size(size.Width - 10, 23),
                Location = new Point(5, 5),
                Text = input,
                UseSystemPasswordChar = true
            };
            inputBox.Controls.Add(textBox);

            Button okButton = new Button
            {
                DialogResult = DialogResult.OK,
                Name = "okButton",
                Size = new Size(75, 23),
                Text = "&OK",
                Location = new Point(size.Width - 80 - 80, 39)
            };
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button
            {
                DialogResult = DialogResult.Cancel,
                Name = "cancelButton",
                Size = new Size(75, 23),
                Text = "&Cancel",
                Location = new Point(size.Width - 80, 39)
            };
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;

            // The result and the typed text are read before the box is disposed.
            DialogResult result = inputBox.ShowDialog(Application.OpenForms[0]);
            input = textBox.Text;
            inputBox.Dispose();
            return result;
        }
        #endregion

        #region WINDOW RESIZE
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when present, then the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Codigo generado por el Diseñador de Windows Forms

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// main_window hosts the current page. strip_mensaje, strip_connection and strip_port are
        /// the status labels for the page name, the link state and the port.
        /// </summary>
        private System.Windows.Forms.Panel main_window;
        private OwnerControls.BitmapButton tool_home;
        private OwnerControls.BitmapButton tool_connect;
        private OwnerControls.BitmapButton tool_io;
        private OwnerControls.BitmapButton tool_communications;
        private OwnerControls.BitmapButton tool_log;
        private OwnerControls.BitmapButton tool_script;
        private OwnerControls.BitmapButton tool_sms;
        private System.Windows.Forms.Label strip_mensaje;
        private System.Windows.Forms.Label strip_connection;
        private System.Windows.Forms.Label strip_port;
        private OwnerControls.BitmapButton button_close;
        private OwnerControls.BitmapButton button_minimize;
        private OwnerControls.BitmapButton button_help;
        private System.Windows.Forms.Label label_title;
        private OwnerControls.BitmapButton button_maximize;
        private System.Windows.Forms.Label strip_update;
        private OwnerControls.BitmapButton tool_save_download;
        private OwnerControls.BitmapButton tool_open_load;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.main_window = new System.Windows.Forms.Panel();
            this.strip_mensaje = new System.Windows.Forms.Label();
            this.strip_connection = new System.Windows.Forms.Label();
            this.strip_port = new System.Windows.Forms.Label();
            this.label_title = new System.Windows.Forms.Label();
            this.strip_update = new System.Windows.Forms.Label();
            this.tool_open_load = new OwnerControls.BitmapButton();
            this.tool_save_download = new OwnerControls.BitmapButton();
            this.button_maximize = new OwnerControls.BitmapButton();
            this.tool_script = new OwnerControls.BitmapButton();
            this.tool_sms = new OwnerControls.BitmapButton();
            this.tool_log = new OwnerControls.BitmapButton();
            this.tool_io = new OwnerControls.BitmapButton();
            this.tool_communications = new OwnerControls.BitmapButton();
            this.button_help = new OwnerControls.BitmapButton();
            this.button_minimize = new OwnerControls.BitmapButton();
            this.button_close = new OwnerControls.BitmapButton();
            this.tool_connect = new OwnerControls.BitmapButton();
            this.tool_home = new OwnerControls.BitmapButton();
            this.SuspendLayout();
            // 
            // main_window
            // 
            resources.ApplyResources(this.main_window, "main_window");
            this.main_window.BackColor = System.Drawing.Color.Transparent;
            this.main_window.Name = "main_window";
            // 
            // strip_mensaje
            // 
            this.strip_mensaje.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.strip_mensaje, "strip_mensaje");
            this.strip_mensaje.Name = "strip_mensaje";
            // 
            // strip_connection
            // 
            this.strip_connection.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.strip_connection, "strip_connection");
            this.strip_connection.Name = "strip_connection";
            // 
            // strip_port
            // 
            this.strip_port.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.strip_port, "strip_port");
            this.strip_port.Name = "strip_port";
            // 
            // label_title
            // 
            this.label_title.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label_title, "label_title");
            this.label_title.ForeColor = System.Drawing.Color.White;
            this.label_title.Name = "label_title";
            this.label_title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_title_MouseDown);
            this.label_title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Label_title_MouseMove);
            this.label_title.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Label_title_MouseUp);
            // 
            // strip_update
            // 
            this.strip_update.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.strip_update, "strip_update");
            this.strip_update.Name = "strip_update";
            // 
            // tool_open_load
            // 
            this.tool_open_load.BackColor = System.Drawing.Color.Transparent;
            this.tool_open_load.FlatAppearance.BorderSize = 0;
            this.tool_open_load.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_open_load.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_open_load, "tool_open_load");
            this.tool_open_load.HoldClick = false;
            this.tool_open_load.Image = global::Configuracion.Properties.Resources.abrir;
            this.tool_open_load.ImgClick = global::Configuracion.Properties.Resources.abrir_pr;
            this.tool_open_load.ImgHover = global::Configuracion.Properties.Resources.abrir_ac;
            this.tool_open_load.ImgNormal = global::Configuracion.Properties.Resources.abrir;
            this.tool_open_load.Name = "tool_open_load";
            this.tool_open_load.Selected = false;
            this.tool_open_load.UseVisualStyleBackColor = true;
            this.tool_open_load.Click += new System.EventHandler(this.Tool_open_load_Click);
            // 
            // tool_save_download
            // 
            this.tool_save_download.BackColor = System.Drawing.Color.Transparent;
            this.tool_save_download.FlatAppearance.BorderSize = 0;
            this.tool_save_download.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_save_download.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_save_download, "tool_save_download");
            this.tool_save_download.HoldClick = false;
            this.tool_save_download.Image = global::Configuracion.Properties.Resources.guardar;
            this.tool_save_download.ImgClick = global::Configuracion.Properties.Resources.guardar_pr;
            this.tool_save_download.ImgHover = global::Configuracion.Properties.Resources.guardar_ac;
            this.tool_save_download.ImgNormal = global::Configuracion.Properties.Resources.guardar;
            this.tool_save_download.Name = "tool_save_download";
            this.tool_save_download.Selected = false;
            this.tool_save_download.UseVisualStyleBackColor = true;
            this.tool_save_download.Click += new System.EventHandler(this.Tool_save_download_Click);
            // 
            // button_maximize
            // 
            this.button_maximize.BackColor = System.Drawing.Color.Transparent;
            this.button_maximize.FlatAppearance.BorderSize = 0;
            this.button_maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.button_maximize, "button_maximize");
            this.button_maximize.HoldClick = false;
            this.button_maximize.Image = global::Configuracion.Properties.Resources.maximize;
            this.button_maximize.ImgClick = global::Configuracion.Properties.Resources.maximize_pr;
            this.button_maximize.ImgHover = global::Configuracion.Properties.Resources.maximize_ac;
            this.button_maximize.ImgNormal = global::Configuracion.Properties.Resources.maximize;
            this.button_maximize.Name = "button_maximize";
            this.button_maximize.Selected = false;
            this.button_maximize.UseVisualStyleBackColor = true;
            this.button_maximize.Click += new System.EventHandler(this.Boton_maximize_Click);
            // 
            // tool_script
            // 
            this.tool_script.BackColor = System.Drawing.Color.Transparent;
            this.tool_script.FlatAppearance.BorderSize = 0;
            this.tool_script.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_script.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_script, "tool_script");
            this.tool_script.HoldClick = true;
            this.tool_script.Image = global::Configuracion.Properties.Resources.basic;
            this.tool_script.ImgClick = global::Configuracion.Properties.Resources.basic_pr;
            this.tool_script.ImgHover = global::Configuracion.Properties.Resources.basic_ac;
            this.tool_script.ImgNormal = global::Configuracion.Properties.Resources.basic;
            this.tool_script.Name = "tool_script";
            this.tool_script.Selected = false;
            this.tool_script.UseVisualStyleBackColor = true;
            this.tool_script.Click += new System.EventHandler(this.Tool_script_Click);
            // 
            // tool_sms
            // 
            this.tool_sms.BackColor = System.Drawing.Color.Transparent;
            this.tool_sms.FlatAppearance.BorderSize = 0;
            this.tool_sms.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_sms.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_sms, "tool_sms");
            this.tool_sms.HoldClick = true;
            this.tool_sms.Image = global::Configuracion.Properties.Resources.sms;
            this.tool_sms.ImgClick = global::Configuracion.Properties.Resources.sms_pr;
            this.tool_sms.ImgHover = global::Configuracion.Properties.Resources.sms_ac;
            this.tool_sms.ImgNormal = global::Configuracion.Properties.Resources.sms;
            this.tool_sms.Name = "tool_sms";
            this.tool_sms.Selected = false;
            this.tool_sms.UseVisualStyleBackColor = true;
            this.tool_sms.Click += new System.EventHandler(this.Tool_sms_Click);
            // 
            // tool_log
            // 
            this.tool_log.BackColor = System.Drawing.Color.Transparent;
            this.tool_log.FlatAppearance.BorderSize = 0;
            this.tool_log.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_log.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_log, "tool_log");
            this.tool_log.HoldClick = true;
            this.tool_log.Image = global::Configuracion.Properties.Resources.historico;
            this.tool_log.ImgClick = global::Configuracion.Properties.Resources.historico_pr;
            this.tool_log.ImgHover = global::Configuracion.Properties.Resources.historico_ac;
            this.tool_log.ImgNormal = global::Configuracion.Properties.Resources.historico;
            this.tool_log.Name = "tool_log";
            this.tool_log.Selected = false;
            this.tool_log.UseVisualStyleBackColor = true;
            this.tool_log.Click += new System.EventHandler(this.Tool_log_Click);
            // 
            // tool_io
            // 
            this.tool_io.BackColor = System.Drawing.Color.Transparent;
            this.tool_io.FlatAppearance.BorderSize = 0;
            this.tool_io.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_io.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_io, "tool_io");
            this.tool_io.HoldClick = true;
            this.tool_io.Image = global::Configuracion.Properties.Resources.debug;
            this.tool_io.ImgClick = global::Configuracion.Properties.Resources.debug_pr;
            this.tool_io.ImgHover = global::Configuracion.Properties.Resources.debug_ac;
            this.tool_io.ImgNormal = global::Configuracion.Properties.Resources.debug;
            this.tool_io.Name = "tool_io";
            this.tool_io.Selected = false;
            this.tool_io.UseVisualStyleBackColor = true;
            this.tool_io.Click += new System.EventHandler(this.Tool_io_Click);
            // 
            // tool_communications
            // 
            this.tool_communications.BackColor = System.Drawing.Color.Transparent;
            this.tool_communications.FlatAppearance.BorderSize = 0;
            this.tool_communications.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_communications.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_communications, "tool_communications");
            this.tool_communications.HoldClick = true;
            this.tool_communications.Image = global::Configuracion.Properties.Resources.conexion;
            this.tool_communications.ImgClick = global::Configuracion.Properties.Resources.conexion_pr;
            this.tool_communications.ImgHover = global::Configuracion.Properties.Resources.conexion_ac;
            this.tool_communications.ImgNormal = global::Configuracion.Properties.Resources.conexion;
            this.tool_communications.Name = "tool_communications";
            this.tool_communications.Selected = false;
            this.tool_communications.UseVisualStyleBackColor = true;
            this.tool_communications.Click += new System.EventHandler(this.Tool_comunicaciones_Click);
            // 
            // button_help
            // 
            this.button_help.BackColor = System.Drawing.Color.Transparent;
            this.button_help.FlatAppearance.BorderSize = 0;
            this.button_help.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_help.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.button_help, "button_help");
            this.button_help.HoldClick = false;
            this.button_help.Image = global::Configuracion.Properties.Resources.help;
            this.button_help.ImgClick = global::Configuracion.Properties.Resources.help_pr;
            this.button_help.ImgHover = global::Configuracion.Properties.Resources.help_ac;
            this.button_help.ImgNormal = global::Configuracion.Properties.Resources.help;
            this.button_help.Name = "button_help";
            this.button_help.Selected = false;
            this.button_help.TabStop = false;
            this.button_help.UseVisualStyleBackColor = true;
            this.button_help.Click += new System.EventHandler(this.Button_help_Click);
            // 
            // button_minimize
            // 
            this.button_minimize.BackColor = System.Drawing.Color.Transparent;
            this.button_minimize.FlatAppearance.BorderSize = 0;
            this.button_minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.button_minimize, "button_minimize");
            this.button_minimize.HoldClick = false;
            this.button_minimize.Image = global::Configuracion.Properties.Resources.down;
            this.button_minimize.ImgClick = global::Configuracion.Properties.Resources.down_pr;
            this.button_minimize.ImgHover = global::Configuracion.Properties.Resources.down_ac;
            this.button_minimize.ImgNormal = global::Configuracion.Properties.Resources.down;
            this.button_minimize.Name = "button_minimize";
            this.button_minimize.Selected = false;
            this.button_minimize.TabStop = false;
            this.button_minimize.UseVisualStyleBackColor = true;
            this.button_minimize.Click += new System.EventHandler(this.Button_minimize_Click);
            // 
            // button_close
            // 
            this.button_close.BackColor = System.Drawing.Color.Transparent;
            this.button_close.FlatAppearance.BorderSize = 0;
            this.button_close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.button_close, "button_close");
            this.button_close.HoldClick = false;
            this.button_close.Image = global::Configuracion.Properties.Resources.close;
            this.button_close.ImgClick = global::Configuracion.Properties.Resources.close_pr;
            this.button_close.ImgHover = global::Configuracion.Properties.Resources.close_ac;
            this.button_close.ImgNormal = global::Configuracion.Properties.Resources.close;
            this.button_close.Name = "button_close";
            this.button_close.Selected = false;
            this.button_close.TabStop = false;
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.Button_close_Click);
            // 
            // tool_connect
            // 
            this.tool_connect.BackColor = System.Drawing.Color.Transparent;
            this.tool_connect.FlatAppearance.BorderSize = 0;
            this.tool_connect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_connect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_connect, "tool_connect");
            this.tool_connect.HoldClick = false;
            this.tool_connect.Image = global::Configuracion.Properties.Resources.conectar;
            this.tool_connect.ImgClick = global::Configuracion.Properties.Resources.conectar_pr;
            this.tool_connect.ImgHover = global::Configuracion.Properties.Resources.conectar_ac;
            this.tool_connect.ImgNormal = global::Configuracion.Properties.Resources.conectar;
            this.tool_connect.Name = "tool_connect";
            this.tool_connect.Selected = false;
            this.tool_connect.UseVisualStyleBackColor = true;
            this.tool_connect.Click += new System.EventHandler(this.Tool_connect_Click);
            // 
            // tool_home
            // 
            this.tool_home.BackColor = System.Drawing.Color.Transparent;
            this.tool_home.FlatAppearance.BorderSize = 0;
            this.tool_home.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tool_home.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tool_home, "tool_home");
            this.tool_home.HoldClick = true;
            this.tool_home.Image = global::Configuracion.Properties.Resources.principal;
            this.tool_home.ImgClick = global::Configuracion.Properties.Resources.principal_pr;
            this.tool_home.ImgHover = global::Configuracion.Properties.Resources.principal_ac;
            this.tool_home.ImgNormal = global::Configuracion.Properties.Resources.principal;
            this.tool_home.Name = "tool_home";
            this.tool_home.Selected = false;
            this.tool_home.UseVisualStyleBackColor = true;
            this.tool_home.Click += new System.EventHandler(this.Tool_home_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Configuracion.Properties.Resources.fondo;
            this.Controls.Add(this.tool_open_load);
            this.Controls.Add(this.tool_save_download);
            this.Controls.Add(this.strip_update);
            this.Controls.Add(this.button_maximize);
            this.Controls.Add(this.tool_script);
            this.Controls.Add(this.tool_sms);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.tool_log);
            this.Controls.Add(this.tool_io);
            this.Controls.Add(this.tool_communications);
            this.Controls.Add(this.button_help);
            this.Controls.Add(this.button_minimize);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.strip_port);
            this.Controls.Add(this.strip_connection);
            this.Controls.Add(this.strip_mensaje);
            this.Controls.Add(this.tool_connect);
            this.Controls.Add(this.tool_home);
            this.Controls.Add(this.main_window);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPrincipal_FormClosing);
            this.Load += new System.EventHandler(this.FormPrincipal_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
