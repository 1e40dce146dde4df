using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModbusInterface;
using RtuSimulator;
using Xunit;

namespace Configuracion.Tests
{
    /// <summary>
    /// The program as a user runs it: one FormMain on its own UI thread with a message loop, and the
    /// controller stand-in in-process on loopback ports of the tests' own.
    /// </summary>
    public sealed class App : IDisposable
    {
        static readonly int Base = int.Parse(Environment.GetEnvironmentVariable("TEST_PORT_BASE") ?? "15000");
        public static readonly int TcpPort = Base + 20, HttpPort = Base + 80, BlePort = Base + 24;
        public static readonly string MqttTopic = "tests/rtu" + Base;
        public static readonly int MqttPort = int.Parse(Environment.GetEnvironmentVariable("TEST_MQTT_PORT") ?? "1883");
        public FormMain Form;
        public Simulator Sim;
        readonly Thread ui;

        public App()
        {
            Environment.SetEnvironmentVariable("BLE_ENDPOINTS", "127.0.0.1:" + BlePort);
            Sim = new Simulator(new SimulatorOptions { TcpPort = TcpPort, HttpPort = HttpPort, BlePort = BlePort, MqttPort = MqttPort, MqttTopic = MqttTopic, Serial = System.IO.File.Exists("/tmp/rtu-sim") ? "/tmp/rtu-sim" : null });
            Sim.Start();
            var ready = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                Application.EnableVisualStyles();
                Form = new FormMain();
                Form.Load += (s, e) => ready.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne(60000);
        }

        public void Ui(Action action) => Form.Invoke(action);
        public T Ui<T>(Func<T> func) => (T)Form.Invoke(func);

        /// <summary>A private field of the form or of a screen (controls and flags).</summary>
        public static T Get<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>The program's stored settings (Properties.Settings.Default).</summary>
        public static object Settings => typeof(FormMain).Assembly.GetType("Configuracion.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>Puts the offline configuration back to the default one on every screen.</summary>
        public void Reset() => Ui(() =>
        {
            FormMain.configuration = new Configuration();
            typeof(FormMain).GetMethod("ConfigToUIAll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, null);
        });

        /// <summary>A string of the program's resources, by its key.</summary>
        public static string Res(string key) =>
            new System.Resources.ResourceManager("Configuracion.Properties.Resources", typeof(FormMain).Assembly).GetString(key);

        /// <summary>Clicks a button of the main window or of a screen, as the user does.</summary>
        public void Click(object owner, string button) => Ui(() => Get<Button>(owner, button).PerformClick());

        public static BackgroundWorker Worker =>
            (BackgroundWorker)typeof(FormMain).GetField("connection_worker", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>Fills Home's tab of the given link and presses Connect, then waits until the program is online.</summary>
        public void Connect(ConnectionType type, Action<Home> fill)
        {
            Ui(() =>
            {
                Get<TabControl>(Form.dlgHome, "tabConexion").SelectedIndex = (int)type;
                fill(Form.dlgHome);
            });
            Click(Form, "tool_connect");
            WaitFor(() => FormMain.is_connected, what: "the connection");
        }

        public void ConnectTcp() => Connect(ConnectionType.TCP_CONNECTION, home =>
        {
            Get<TextBox>(home, "text_ip").Text = "127.0.0.1";
            Get<NumericUpDown>(home, "numeric_port").Value = TcpPort;
        });

        /// <summary>Presses Connect again while online (or while connecting) and waits until the program is offline.</summary>
        public void Disconnect()
        {
            if (Worker != null && Worker.IsBusy)
            {
                Click(Form, "tool_connect");
            }
            WaitFor(() => !(Worker?.IsBusy ?? false) && !FormMain.is_connected, what: "the disconnection");
            Ui(() => { }); // lets the UI thread finish the worker's completion
        }

        /// <summary>Waits for a condition of the program, with a bound generous enough for a loaded machine.</summary>
        public static void WaitFor(Func<bool> condition, int ms = 90000, string what = "condition")
        {
            if (!SpinWait.SpinUntil(condition, ms))
            {
                throw new TimeoutException("Timed out waiting for " + what);
            }
        }

        /// <summary>
        /// Answers the dialogs the program opens next, one after the other, and returns each one's title and message.
        /// A DialogResult presses that result. A string is typed first: into a file dialog's file-name box, then its
        /// Open/Save button is pressed (Mono's FileDialog shows a Form), or into an input box, then OK.
        /// </summary>
        public System.Threading.Tasks.Task<string[]> AnswerInTurn(params object[] answers)
        {
            var known = Ui(() => Application.OpenForms.Cast<Form>().ToList());
            return System.Threading.Tasks.Task.Run(() => answers.Select(answer =>
            {
                Form dialog = null;
                WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && f.Visible))) != null, what: "a dialog");
                known.Add(dialog);
                return Ui(() =>
                {
                    string shown = dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog);
                    var file = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (answer is string text)
                    {
                        if (file != null)
                        {
                            file.Text = text;
                            ((Button)dialog.AcceptButton).PerformClick();
                            return shown;
                        }
                        dialog.Controls.OfType<TextBox>().First().Text = text;
                        answer = DialogResult.OK;
                    }
                    dialog.DialogResult = (DialogResult)answer;
                    return shown;
                });
            }).ToArray());
        }

        public void Dispose()
        {
            Disconnect();
            Ui(() => Form.Close());
            ui.Join(10000);
            Sim.Stop();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<App> { }
}
