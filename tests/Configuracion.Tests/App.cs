using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Configuracion;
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
        public const int TcpPort = 15020, HttpPort = 18080, BlePort = 15024;
        public const string MqttTopic = "tests/rtu";
        public FormMain Form;
        public Simulator Sim;
        readonly Thread ui;

        public App()
        {
            Environment.SetEnvironmentVariable("BLE_ENDPOINTS", "127.0.0.1:" + BlePort);
            Sim = new Simulator(new SimulatorOptions { TcpPort = TcpPort, HttpPort = HttpPort, BlePort = BlePort, MqttTopic = MqttTopic, Serial = System.IO.File.Exists("/tmp/rtu-sim") ? "/tmp/rtu-sim" : null });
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

        /// <summary>Clicks a button of the main window or of a screen, as the user does.</summary>
        public void Click(object owner, string button) => Ui(() => Get<Button>(owner, button).PerformClick());

        public static void WaitFor(Func<bool> condition, int ms = 15000, string what = "condition")
        {
            if (!SpinWait.SpinUntil(condition, ms))
            {
                throw new TimeoutException("Timed out waiting for " + what);
            }
        }

        /// <summary>
        /// Answers the next dialog the program opens (a message box or an input box) with the given result,
        /// after typing text into its text box when one is given. Returns the dialog's text once answered.
        /// </summary>
        public System.Threading.Tasks.Task<string> Answer(DialogResult result, string text = null)
        {
            var known = Ui(() => Application.OpenForms.Cast<Form>().ToList());
            return System.Threading.Tasks.Task.Run(() =>
            {
                Form dialog = null;
                WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && f.Visible))) != null, 20000, "a dialog");
                return Ui(() =>
                {
                    string shown = string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text));
                    if (text != null)
                    {
                        dialog.Controls.OfType<TextBox>().First().Text = text;
                    }
                    dialog.DialogResult = result;
                    return shown;
                });
            });
        }

        public void Dispose()
        {
            try { Ui(() => { Form.Hide(); }); } catch { }
            Sim.Stop();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<App> { }
}
