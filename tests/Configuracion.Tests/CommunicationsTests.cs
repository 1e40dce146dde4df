/*
 * Tests of the Communications screen, run against the shared App fixture and its simulator. Each
 * test first writes holding registers into the simulator while holding its lock. It then connects
 * over TCP, opens the screen, and waits until every group has been read. Afterwards it either
 * checks what the controls show, or sets controls and presses Apply buttons and checks the
 * registers written and the apply registers recorded in Sim.Applied. Every test goes back to the
 * first tab and disconnects in a finally block, so the next test starts offline.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RtuSimulator;
using Xunit;

namespace Configuracion.Tests
{
    /// <summary>
    /// Tests in the "app" collection share one App (one form and one simulator), and xUnit runs a
    /// collection's tests one at a time, so any state a test leaves behind reaches the next one.
    /// </summary>
    [Collection("app")]
    public class CommunicationsTests
    {
        readonly App app;
        readonly Communications screen;
        /// <summary>
        /// screen is read once, because the form lives as long as the fixture does.
        /// </summary>
        public CommunicationsTests(App app) { this.app = app; screen = app.Form.dlgCommunications; }


        T Get<T>(string control) => App.Get<T>(screen, control);

        /// <summary>
        /// Copies values into consecutive holding registers starting at address; for example,
        /// Hr(4000, 7, 2, 1502) sets 4000=7, 4001=2 and 4002=1502.
        /// </summary>
        void Hr(int address, params ushort[] values) { lock (app.Sim.Lock) { values.CopyTo(app.Sim.HoldingRegisters, address); } }

        /// <summary>
        /// Simulator.Encode decides how many registers a string takes; the apply test compares the
        /// whole encoded array, so trailing registers count too.
        /// </summary>
        void Hr(int address, string text) => Hr(address, Simulator.Encode(text));

        /// <summary>What a control shows: checked state, combo index, number or text (UI thread).</summary>
        string Shown(string name)
        {
            Control c = Get<Control>(name);
            // Combos report SelectedIndex rather than text, and numbers report Value, so the
            // expected values below are indexes and decimals; this must run on the UI thread.
            return c is CheckBox check ? check.Checked.ToString() : c is ComboBox combo ? combo.SelectedIndex.ToString() : c is NumericUpDown number ? number.Value.ToString() : c.Text;
        }

        void Show(string name, string value)
        {
            Control c = Get<Control>(name);
            // Parses value the same way Shown formats it, so a combo takes an index.
            if (c is ComboBox combo) { combo.SelectedIndex = int.Parse(value); }
            else if (c is NumericUpDown number) { number.Value = decimal.Parse(value); }
            else { c.Text = value; }
        }

        /// <summary>
        /// Both sides are "control=value" strings, so a failure names the control; all reads happen
        /// in one UI-thread call.
        /// </summary>
        void AssertShown(params (string control, string value)[] expected) =>
            Assert.Equal(expected.Select(e => e.control + "=" + e.value), app.Ui(() => expected.Select(e => e.control + "=" + Shown(e.control)).ToList()));

        /// <summary>Brings the button's tab to the front (a hidden button takes no click) and presses it.</summary>
        void Press(string button)
        {
            // Takes the button's Parent.Parent to be its TabPage, as it is for every button these
            // tests press.
            app.Ui(() => Get<TabControl>("tabs").SelectedTab = (TabPage)Get<Button>(button).Parent.Parent);
            app.Click(screen, button);
        }

        /// <summary>Connects over TCP, opens the screen and waits until the worker has read every group.</summary>
        void OpenOnline()
        {
            app.ConnectTcp();
            app.Click(app.Form, "tool_communications");
            // The four update flags are expected to clear once their groups are read; the empty Ui
            // call then lets the UI thread run what was queued before it.
            App.WaitFor(() => !screen.update_communications && !screen.update_modem_bt_ntp && !screen.update_mqtt && !screen.update_lora, what: "the reads");
            app.Ui(() => { });
        }

        void CloseOnline()
        {
            // Going back to the first tab clears window_mqtt_visible, as the first test shows.
            app.Ui(() => Get<TabControl>("tabs").SelectedIndex = 0);
            app.Disconnect();
        }

        [Fact]
        public void OpeningTheScreenOnlineReadsEveryGroupAndFollowsTheMqttStatus()
        {
            Hr(4000, 7, 2, 1502);
            Hr(4004, 1); Hr(4005, "rtu-ap"); Hr(4037, 1);
            Hr(4041, "plant"); Hr(4073, 1); Hr(4075, 0x010A, 0x0302);
            Hr(5642, 7, 1, 4, 2);
            Hr(4082, 1); Hr(4087, 1234); Hr(4088, "apn.test");
            Hr(20211, 2); Hr(20212, "rtu-bt"); Hr(20223, 654321 & 0xFFFF, 654321 >> 16);
            Hr(5624, 8); Hr(5625, "ntp.test"); Hr(5640, unchecked((ushort)-5));
            Hr(4140, 1, 1); Hr(4142, "mqtt://broker.test"); Hr(4622, 30);
            Hr(20252, 14, 5); Hr(20256, 3); Hr(20261, "26011BDA");
            OpenOnline();
            try
            {
                AssertShown(("numeric_slave_id", "7"), ("combo_gateway", "2"), ("numeric_tcp_port", "1502"),
                    ("check_ap_enabled", "True"), ("text_ap_ssid", "rtu-ap"), ("check_ap_hide_ssid", "True"),
                    ("text_sta_ssid", "plant"), ("check_sta_static_ip", "True"), ("text_sta_ip", "10.1.2.3"),
                    ("combo_baud_rate_0", "7"), ("combo_parity_0", "1"), ("combo_baud_rate_1", "4"), ("combo_parity_1", "2"),
                    ("check_modem_data", "True"), ("text_modem_pin", "1234"), ("text_apn", "apn.test"),
                    ("check_bt_classic", "False"), ("check_bt_ble", "True"), ("text_bt_name", "rtu-bt"), ("text_bt_pin", "654321"),
                    ("combo_ntp_iface", "3"), ("text_ntp_server", "ntp.test"), ("numeric_timezone", "-5"),
                    ("combo_mqtt_iface", "1"), ("combo_mqtt_format", "1"), ("text_uri", "mqtt://broker.test"), ("numeric_watchdog", "30"),
                    ("numeric_lora_txpwr", "14"), ("numeric_lora_dr", "5"), ("combo_lora_band", "3"), ("text_devaddr", "26011BDA"));

                // window_mqtt_visible is expected to be true only while the MQTT tab is selected.
                Assert.False(screen.window_mqtt_visible);
                app.Ui(() => Get<TabControl>("tabs").SelectedTab = Get<TabPage>("page_mqtt"));
                Assert.True(screen.window_mqtt_visible);
                // Each value written to input register 70 must turn the label into its resource
                // text within WaitFor's bound, so the screen keeps reading the status while the
                // tab is showing.
                foreach (var (status, key) in new[] { (2, "Global.connected"), (1, "Global.connecting"), (0, "Global.disconnected") })
                {
                    lock (app.Sim.Lock) { app.Sim.InputRegisters[70] = (ushort)status; }
                    App.WaitFor(() => app.Ui(() => Get<Label>("label_mqtt_status").Text) == App.Res(key), what: key);
                }
                app.Ui(() => Get<TabControl>("tabs").SelectedIndex = 0);
                Assert.False(screen.window_mqtt_visible);
            }
            finally
            {
                CloseOnline();
            }
        }

        [Fact]
        public void EachApplyWritesItsGroupAndItsApplyRegister()
        {
            Hr(4000, 1); // Apply Modbus switches the program's unit id to the one shown: keep 1.
            OpenOnline();
            try
            {
                // Each row gives a control and the value to show, the button to press, the group's
                // first register with the words it should then hold, and the apply register that
                // Sim.Applied is expected to record.
                var applies = new (string control, string value, string button, int address, ushort[] registers, int apply)[]
                {
                    ("numeric_tcp_port", "1503", "button_apply_modbus", 4002, new ushort[] { 1503 }, 4003),
                    ("text_ap_ssid", "new-ap", "button_apply_wifi_ap", 4005, Simulator.Encode("new-ap"), 4038),
                    ("text_sta_ssid", "new-sta", "button_apply_wifi_sta", 4041, Simulator.Encode("new-sta"), 4081),
                    ("combo_baud_rate_1", "5", "button_apply_serial", 5644, new ushort[] { 5 }, 5646),
                    ("text_apn", "new.apn", "button_apply_modem", 4088, Simulator.Encode("new.apn"), 4139),
                    ("text_bt_name", "new-bt", "button_apply_bt", 20212, Simulator.Encode("new-bt"), 20225),
                    ("text_ntp_server", "new.ntp", "button_apply_ntp", 5625, Simulator.Encode("new.ntp"), 5641),
                    ("text_uri", "mqtt://new", "button_apply_mqtt", 4142, Simulator.Encode("mqtt://new"), 5623),
                    ("text_devaddr", "0A0B0C0D", "button_apply_lora", 20261, Simulator.Encode("0A0B0C0D"), 20326),
                };
                // Cleared so that only this test's apply writes are counted.
                lock (app.Sim.Lock) { app.Sim.Applied.Clear(); }
                foreach (var a in applies)
                {
                    app.Ui(() => Show(a.control, a.value));
                    Press(a.button);
                }
                // The wait only counts applies; both lists are then sorted, so the order of the
                // writes is not asserted.
                App.WaitFor(() => { lock (app.Sim.Lock) { return app.Sim.Applied.Count == applies.Length; } }, what: "the applies");
                lock (app.Sim.Lock)
                {
                    Assert.Equal(applies.Select(a => a.apply).OrderBy(r => r), app.Sim.Applied.OrderBy(r => r));
                    foreach (var a in applies)
                    {
                        // Each group's registers must now hold the encoded new value.
                        Assert.Equal(a.registers, app.Sim.HoldingRegisters.Skip(a.address).Take(a.registers.Length));
                    }
                }
            }
            finally
            {
                CloseOnline();
            }
        }

        [Fact]
        public void BadValuesGiveTheirMessageAndWriteNothing()
        {
            OpenOnline();
            try
            {
                lock (app.Sim.Lock) { app.Sim.Applied.Clear(); }
                foreach (var (control, value, button, key) in new[]
                {
                    ("text_ap_password", "abc", "button_apply_wifi_ap", "Communications.wifi_password_length"),
                    ("text_bt_pin", "123", "button_apply_bt", "Communications.ble_pin_too_short"),
                })
                {
                    app.Ui(() => Get<TextBox>(control).Text = value);
                    // Started before the press so that it snapshots the open forms before the
                    // error dialog appears; it then presses OK. shown.Result blocks until that is
                    // done, so the next row starts with the dialog closed.
                    var shown = app.AnswerInTurn(DialogResult.OK);
                    Press(button);
                    // The dialog's title is the Global.error resource, and its text is the message
                    // for the row's key.
                    Assert.Equal(new[] { App.Res("Global.error") + ": " + App.Res(key) }, shown.Result);
                }
                // Neither apply flag may be set, and no apply register may have been written.
                Assert.False(screen.apply_wifi_ap || screen.apply_bt);
                lock (app.Sim.Lock) { Assert.Empty(app.Sim.Applied); }
            }
            finally
            {
                CloseOnline();
            }
        }
    }
}
