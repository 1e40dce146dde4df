/*
 * Checks that the Home screen shows the connected controller and keeps following it. After a TCP
 * connection it waits for the model and firmware label, the debug button and the clock label. It
 * then changes the simulator's input registers under the simulator's lock and waits for the
 * battery, WiFi and modem labels to follow. The finally block disconnects, checks that the debug
 * button hides again, and writes fixed values back into the registers it touched, since every test
 * in the "app" collection shares the same simulator.
 */
using System;
using System.Windows.Forms;
using RtuSimulator;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class HomeTests
    {
        readonly App app;
        /// <summary>
        /// xUnit passes in the App fixture shared by the "app" collection, and tests in one
        /// collection do not run in parallel, so the state they leave behind matters.
        /// </summary>
        public HomeTests(App app) { this.app = app; }

        [Fact]
        public void ConnectOverTcpShowsTheControllerAndFollowsIt()
        {
            app.ConnectTcp();
            try
            {
                var home = app.Form.dlgHome;
                // Control text is read through app.Ui, so that the controls are only touched on
                // the UI thread.
                string Text(string label) => app.Ui(() => App.Get<Control>(home, label).Text);
                App.WaitFor(() => Text("label_version_firmware") == "DIN V1 | 4.0.03", what: "the model and firmware label");
                Assert.True(app.Ui(() => App.Get<Button>(home, "button_debug").Visible));
                Assert.Contains(DateTime.Now.Year.ToString(), Text("label_fecha_y_hora"));
                lock (app.Sim.Lock)
                {
                    var ir = app.Sim.InputRegisters;
                    ir[9] = 55;
                    ir[14] = 3;                         // WiFi connected, 192.168.1.10
                    ir[15] = 192 | 168 << 8;
                    ir[16] = 1 | 10 << 8;
                    ir[47] = 3;                         // LoRaWAN RAK3172, joined
                    ir[130] = 4;
                    Simulator.Encode("70B3D57ED0001234").CopyTo(ir, 119);
                }
                // Waiting on the battery label first makes sure the program has polled the new
                // registers before the WiFi and modem labels are read once.
                App.WaitFor(() => Text("label_bateria") == "55%", what: "the battery label");
                Assert.Contains("IP: 192.168.1.10", Text("label_info_wifi"));
                Assert.StartsWith("RAK3172\r\n", Text("label_info_modem"));
                Assert.Contains("DEVEUI: 70B3D57ED0001234", Text("label_info_modem"));
            }
            finally
            {
                app.Disconnect();
                Assert.False(app.Ui(() => App.Get<Button>(app.Form.dlgHome, "button_debug").Visible));
                lock (app.Sim.Lock)
                {
                    var ir = app.Sim.InputRegisters;
                    ir[9] = 80;
                    ir[14] = ir[15] = ir[16] = ir[130] = 0;
                    ir[47] = 7;
                    Array.Clear(ir, 119, 9);
                }
            }
        }
    }
}
