/*
 * Drives the configuration form over each connection type against the simulated controller in
 * app.Sim, and checks the result on screen and in the Modbus client. Links that should connect go
 * through app.Connect or app.ConnectTcp. Links that should fail go through Attempt, which fills a
 * tab, clicks Connect and waits for App.Worker to go idle. Dialogs are answered ahead of time by
 * app.AnswerInTurn, whose Result holds the shown texts in order. Every class in the "app"
 * collection shares one App, so each test disconnects and restores registers (under app.Sim.Lock),
 * the BLE client and settings in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ModbusInterface;
using RtuSimulator;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class LinkTests
    {
        /// <summary>
        /// The shared fixture of the "app" collection. Whatever a test leaves here is seen by the
        /// next test in any class of the collection.
        /// </summary>
        readonly App app;
        public LinkTests(App app) { this.app = app; }

        Home Home => app.Form.dlgHome;

        /// <summary>
        /// Read on the UI thread through app.Ui. The tests take the text "DIN V1 | 4.0.03" as the
        /// sign that Home was read from the controller.
        /// </summary>
        string FirmwareLabel => app.Ui(() => App.Get<Label>(Home, "label_version_firmware").Text);

        /// <summary>Presses Connect with the given link and waits until the attempt has ended.</summary>
        void Attempt(ConnectionType type, Action<Home> fill)
        {
            app.Ui(() =>
            {
                // The tab is chosen by casting the enum, so the tabs of tabConexion must keep the
                // same order as ConnectionType.
                App.Get<TabControl>(Home, "tabConexion").SelectedIndex = (int)type;
                fill(Home);
            });
            app.Click(app.Form, "tool_connect");
            // The worker going idle marks the end whether or not the link came up, so callers
            // assert FormMain.is_connected themselves.
            App.WaitFor(() => !App.Worker.IsBusy, what: "the attempt to end");
        }

        [Fact]
        public void ConnectsOverRs485TelemetryAndMqtt()
        {
            (ConnectionType type, Action<Home> fill, string port)[] links =
            {
                (ConnectionType.SERIAL_CONNECTION, home =>
                {
                    // A port name that only the test environment provides; parity index 0 is the
                    // first entry of the combo.
                    App.Get<ComboBox>(home, "combo_ports").Text = "/dev/ttyUSB50";
                    App.Get<ComboBox>(home, "combo_baud_rate").Text = "9600";
                    App.Get<ComboBox>(home, "combo_parity").SelectedIndex = 0;
                }, "/dev/ttyUSB50 : 9600"),
                (ConnectionType.TELEMETRY_CONNECTION, home => TelemetryFill(home, "rtu-sim"), "Telemetry+"),
                (ConnectionType.MQTT_CONNECTION, home => MqttFill(home, 0), ""),
                (ConnectionType.MQTT_CONNECTION, home => MqttFill(home, 1), ""),
            };
            // Each link is connected, checked and disconnected in turn. The finally makes the next
            // link start offline even when an assertion fails.
            foreach (var link in links)
            {
                app.Connect(link.type, link.fill);
                try
                {
                    App.WaitFor(() => FirmwareLabel == "DIN V1 | 4.0.03", what: "Home over " + link.type);
                    // The strip text differs per link: "port : baud" for serial, "Telemetry+" for
                    // telemetry and empty for MQTT.
                    Assert.Equal(link.port, app.Ui(() => App.Get<Label>(app.Form, "strip_port").Text));
                    Assert.False(app.Ui(() => App.Get<Button>(Home, "button_debug").Visible));
                }
                finally
                {
                    app.Disconnect();
                }
            }
        }

        /// <summary>
        /// Only the password varies between callers: "rtu-sim" logs in and "wrong" does not.
        /// </summary>
        static void TelemetryFill(Home home, string password)
        {
            App.Get<TextBox>(home, "text_url").Text = "http://127.0.0.1:" + App.HttpPort;
            App.Get<TextBox>(home, "text_user").Text = "operator";
            App.Get<TextBox>(home, "text_password").Text = password;
            App.Get<TextBox>(home, "texto_device_id").Text = "rtu-sim";
        }

        /// <summary>
        /// format is the combo index; the test connects once with index 0 and once with index 1.
        /// </summary>
        static void MqttFill(Home home, int format)
        {
            App.Get<TextBox>(home, "text_urlMQTT").Text = "127.0.0.1";
            App.Get<NumericUpDown>(home, "numeric_portMQTT").Value = App.MqttPort;
            App.Get<TextBox>(home, "text_topicMQTT").Text = App.MqttTopic;
            App.Get<ComboBox>(home, "combo_formatMQTT").SelectedIndex = format;
        }

        [Fact]
        public void AWrongPortUrlOrPasswordEndsTheAttemptOffline()
        {
            Attempt(ConnectionType.TCP_CONNECTION, home =>
            {
                App.Get<TextBox>(home, "text_ip").Text = "127.0.0.1";
                // One above App.TcpPort, so the attempt is aimed at a port the TCP test server is
                // not expected to use.
                App.Get<NumericUpDown>(home, "numeric_port").Value = App.TcpPort + 1;
            });
            Assert.False(FormMain.is_connected);
            // Only the URL is replaced (port HttpPort + 1); the other telemetry fields keep
            // whatever the tab already holds.
            Attempt(ConnectionType.TELEMETRY_CONNECTION, home => App.Get<TextBox>(home, "text_url").Text = "http://127.0.0.1:" + (App.HttpPort + 1));
            Assert.False(FormMain.is_connected);
            Attempt(ConnectionType.TELEMETRY_CONNECTION, home => TelemetryFill(home, "wrong"));
            Assert.False(FormMain.is_connected);
            // Checks that after three failed attempts the status strip also reads offline, not
            // only the static flag.
            Assert.Equal("Disconnected", app.Ui(() => App.Get<Label>(app.Form, "strip_connection").Text));
            // Repeats the wrong-password case on a CustomModbus built without the form, so
            // BeginConnect itself must return false.
            Assert.False(Telemetry("wrong").BeginConnect());
        }

        static CustomModbus Telemetry(string password) => new CustomModbus { connection = new ConnectionConfiguration
        {
            connection_type = ConnectionType.TELEMETRY_CONNECTION, url = "http://127.0.0.1:" + App.HttpPort, username = "operator", password = password, device = "rtu-sim",
        } };

        [Fact]
        public void AWriteTheControllerRefusesAndALateReplyReachNoOtherCall()
        {
            var mqtt = new CustomModbus { connection = new ConnectionConfiguration
            {
                connection_type = ConnectionType.MQTT_CONNECTION, url = "127.0.0.1", port = App.MqttPort, topic = App.MqttTopic,
            } };
            var telemetry = Telemetry("rtu-sim");
            // && short-circuits, so telemetry is only connected when the MQTT link came up.
            Assert.True(mqtt.BeginConnect() && telemetry.BeginConnect());
            try
            {
                // The configuration registers are locked (HR82): the controller answers an exception.
                foreach (var link in new[] { telemetry, mqtt })
                {
                    // Telemetry is tried first and MQTT second, and both must surface the
                    // controller's exception as a thrown exception.
                    Assert.ThrowsAny<Exception>(() => link.WriteSingleRegister(1, 4001, 5));
                }
                // Distinct values mean a late reply for register 100 would show up as 111 in the
                // read of register 200.
                lock (app.Sim.Lock) { app.Sim.HoldingRegisters[100] = 111; app.Sim.HoldingRegisters[200] = 222; }

                // A reply that comes after its request timed out is not taken as the next one's.
                System.Threading.Tasks.Task<ushort[]> late;
                // While the test holds the lock the read of register 100 must fail within 20 s.
                // Wait returning false would not throw and would fail the assert.
                lock (app.Sim.Lock)
                {
                    late = System.Threading.Tasks.Task.Run(() => mqtt.ReadHoldingRegisters(1, 100, 1));
                    Assert.ThrowsAny<Exception>(() => late.Wait(20000));
                }
                // Gives the delayed answer to the first read time to arrive before the next
                // request is sent.
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(new ushort[] { 222 }, mqtt.ReadHoldingRegisters(1, 200, 1));
            }
            finally
            {
                mqtt.Disconnect();
                // Clears both registers so later tests read zeros there again.
                lock (app.Sim.Lock) { app.Sim.HoldingRegisters[100] = 0; app.Sim.HoldingRegisters[200] = 0; }
            }
        }

        [Fact]
        public void BluetoothIsRefusedWithoutLicenceAndWithAClientScansAndConnects()
        {
            var tab = App.Get<TabPage>(Home, "tabBluetooth");
            var list = App.Get<ListBox>(Home, "list_bluetooth_devices");
            // Without a licensed client the Bluetooth tab starts disabled.
            Assert.False(app.Ui(() => tab.Enabled));
            // The form's own client is saved so finally can put it back.
            var licensed = FormMain.bleClient;
            try
            {
                app.Ui(() =>
                {
                    tab.Enabled = true;
                    App.Get<TabControl>(Home, "tabConexion").SelectedTab = tab;
                    // A fresh client is wired to Home's advertisement handler, which fills
                    // list_bluetooth_devices.
                    FormMain.bleClient = new nsoftware.IPWorksBLE.Bleclient(null);
                    FormMain.bleClient.OnAdvertisement += Home.BleClient_OnAdvertisement;
                });
                app.Click(Home, "button_bluetooth_search");
                App.WaitFor(() => app.Ui(() => list.Items.Count) > 0, what: "the scan");
                // The second click comes once the list holds an entry; exactly one device, named
                // RTU-SIM, must be listed.
                app.Click(Home, "button_bluetooth_search");
                Assert.Equal("RTU-SIM", app.Ui(() => list.Items.Cast<BluetoothDevice>().Single().name));
                app.Connect(ConnectionType.BLUETOOTH_CONNECTION, home => list.SelectedIndex = 0);
                App.WaitFor(() => FirmwareLabel == "DIN V1 | 4.0.03", what: "Home over Bluetooth");
                Assert.Equal("Bluetooth : RTU-SIM", app.Ui(() => App.Get<Label>(app.Form, "strip_port").Text));
            }
            finally
            {
                app.Disconnect();
                app.Ui(() =>
                {
                    // StopScanning must run before the swap back, while FormMain.bleClient still
                    // refers to the test's client.
                    FormMain.bleClient.StopScanning();
                    FormMain.bleClient = licensed;
                    tab.Enabled = false;
                });
            }
        }

        [Fact]
        public void ASecurityCodeIsAskedAndOnlyTheRightOneConnects()
        {
            // Puts the encoded code "4321" into the registers from 20243 on, which makes the form
            // ask for a code on connect.
            lock (app.Sim.Lock) { Simulator.Encode("4321").CopyTo(app.Sim.HoldingRegisters, 20243); }
            try
            {
                // Answers in turn: the first prompt gets "1111", the error box gets OK and the
                // next prompt gets "4321".
                var answers = app.AnswerInTurn("1111", DialogResult.OK, "4321");
                app.ConnectTcp();
                // Result[1] is the error shown for "1111" and Result[2] the second prompt, so only
                // the second code connects.
                Assert.Equal("Error: Wrong password.", answers.Result[1]);
                Assert.Equal("Login: ", answers.Result[2]);
            }
            finally
            {
                app.Disconnect();
                // Clears the 8 registers from 20243 so later connects are not asked for a code.
                lock (app.Sim.Lock) { Array.Clear(app.Sim.HoldingRegisters, 20243, 8); }
            }
        }

        [Fact]
        public void AnOlderFirmwareIsUpdatedOverTcpAndANewerOneIsRefused()
        {
            var settings = App.Settings;
            // server_port is set through reflection, and the saved value is put back in finally.
            var serverPort = settings.GetType().GetProperty("server_port");
            object saved = serverPort.GetValue(settings);
            // HttpPort + 8 gives the firmware server its own port, which the fetched URL must
            // carry.
            int port = App.HttpPort + 8;
            serverPort.SetValue(settings, port);
            try
            {
                // Twice: the second update needs the OTA port the first one used.
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    // Fetch count taken before connecting, so exactly one new fetch is expected
                    // per pass.
                    int fetches = app.Sim.FirmwareFetches;
                    lock (app.Sim.Lock) { app.Sim.InputRegisters[8] = 4002; }
                    // Yes accepts the update prompt (Result[0]) and OK closes the success box
                    // (Result[1]).
                    var answers = app.AnswerInTurn(DialogResult.Yes, DialogResult.OK);
                    app.ConnectTcp();
                    try
                    {
                        Assert.Contains("(4002) must be updated", answers.Result[0]);
                        Assert.Equal("Success: The update was successful.", answers.Result[1]);
                        App.WaitFor(() => app.Sim.FirmwareFetches == fetches + 1, what: "the firmware fetch");
                        // The simulator must have received 4096 bytes from the URL built on the
                        // port set above, and holding register 80 must read 101.
                        Assert.Equal(4096, app.Sim.FirmwareBytes);
                        Assert.Equal("http://127.0.0.1:" + port + "/rtu.bin", app.Sim.FirmwareUrl);
                        Assert.Equal(101, app.Sim.HoldingRegisters[80]);
                    }
                    finally
                    {
                        app.Disconnect();
                    }
                }
                // With 4004 in input register 8 the form refuses to connect; only OK is answered,
                // for the message in Result[0].
                lock (app.Sim.Lock) { app.Sim.InputRegisters[8] = 4004; }
                var refused = app.AnswerInTurn(DialogResult.OK);
                // Attempt is used instead of ConnectTcp because this connect is expected to end
                // offline.
                Attempt(ConnectionType.TCP_CONNECTION, home => App.Get<NumericUpDown>(home, "numeric_port").Value = App.TcpPort);
                Assert.Contains("newer firmware (4004)", refused.Result[0]);
                Assert.False(FormMain.is_connected);
            }
            finally
            {
                // Input register 8 is set back to 4003 for the other tests.
                lock (app.Sim.Lock) { app.Sim.InputRegisters[8] = 4003; }
                serverPort.SetValue(settings, saved);
            }
        }
    }
}
