/*
 * Runs the jobs of the main form's tools against the simulator over TCP, and the offline
 * configuration file jobs, checking what reaches the holding registers and what the dialogs say.
 * The helpers Sim and Change touch the simulator only under its lock. Online saves the holding
 * registers, input registers and log, clears Applied so each test can assert the exact list of
 * apply registers written, and restores the saved state after disconnecting. AnswerInTurn queues
 * the answers to the dialogs that a click opens, and its Result holds each dialog's text by
 * position.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using RtuSimulator;
using Xunit;

namespace Configuracion.Tests
{
    /// <summary>The Home, Log and SMS jobs, the configuration file jobs, the debug window and the stored settings.</summary>
    [Collection("app")]
    public class JobsTests
    {
        readonly App app;
        public JobsTests(App app) { this.app = app; }

        /// <summary>
        /// A fresh GUID in each name keeps temporary files from different tests apart.
        /// </summary>
        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ext);
        /// <summary>
        /// Encodes text the way the simulator stores strings in registers. The tests compare 15
        /// characters against 8 registers, so two characters go into each register.
        /// </summary>
        static ushort[] Text(string text) => Simulator.Encode(text);

        T Sim<T>(Func<Simulator, T> read)
        {
            lock (app.Sim.Lock)
            {
                return read(app.Sim);
            }
        }

        void Change(Action<Simulator> change) => Sim(s => { change(s); return 0; });

        ushort[] Regs(int address, int count) => Sim(s => s.HoldingRegisters.Skip(address).Take(count).ToArray());

        string Field(object owner, string control) => app.Ui(() => App.Get<Control>(owner, control).Text);

        /// <summary>Connects over TCP, runs the job, then disconnects and puts the stand-in's registers and log back.</summary>
        void Online(Action job)
        {
            // The arrays are cloned and the log is copied, because the job and the program's
            // polling change them while it runs.
            var saved = Sim(s => (hr: (ushort[])s.HoldingRegisters.Clone(), ir: (ushort[])s.InputRegisters.Clone(), log: s.Log.ToList()));
            Change(s => s.Applied.Clear());
            app.ConnectTcp();
            try
            {
                job();
            }
            finally
            {
                app.Disconnect();
                Change(s =>
                {
                    saved.hr.CopyTo(s.HoldingRegisters, 0);
                    saved.ir.CopyTo(s.InputRegisters, 0);
                    s.Log.Clear();
                    s.Log.AddRange(saved.log);
                });
            }
        }

        void SaveOffline(string file)
        {
            // The file dialog is answered with the path and the result message with OK. The second
            // dialog's text must name the saved file.
            var shown = app.AnswerInTurn(file, DialogResult.OK);
            app.Click(app.Form, "tool_save_download");
            Assert.Contains(file, shown.Result[1]);
        }

        [Fact]
        public void SetTimeWritesThePcClockInUtc()
        {
            Online(() =>
            {
                app.Click(app.Form.dlgHome, "button_set_time");
                App.WaitFor(() => !app.Form.dlgHome.set_time, what: "the clock write");
                ushort[] t = Regs(0, 6);
                // Registers 0-5 are read as hour, minute, second, day, month and year. The written
                // time may lag UtcNow by up to 10 seconds, and may be ahead by up to 1 second.
                Assert.InRange((DateTime.UtcNow - new DateTime(t[5], t[4], t[3], t[0], t[1], t[2])).TotalSeconds, -1, 10);
            });
        }

        [Fact]
        public void ModifyLoginWritesTheNewSecurityCode()
        {
            Online(() =>
            {
                // The code is typed twice, so that the two entries can be compared, and the result
                // message is answered with OK. Fifteen characters is the longest accepted code,
                // since the next test refuses 16.
                var shown = app.AnswerInTurn("ABCDEFGHIJKLMNO", "ABCDEFGHIJKLMNO", DialogResult.OK);
                app.Click(app.Form.dlgHome, "button_modify_login");
                Assert.Contains(App.Res("FormMain.login_changed"), shown.Result[2]);
                Assert.Equal(Text("ABCDEFGHIJKLMNO"), Regs(20243, 8));
                Assert.Equal(new[] { 20251 }, Sim(s => s.Applied.ToArray()));
                // After the apply, register 82 must read 0 again.
                Assert.Equal(0, Regs(82, 1)[0]);
            });
        }

        [Fact]
        public void ModifyLoginRefusesCodesThatDifferOrAreTooLong()
        {
            Online(() =>
            {
                // One case has entries that differ and one is a code one character too long. Each
                // must end with its own message.
                foreach (var (first, second, message) in new[] { ("1234", "1243", "FormMain.login_mismatch"), (new string('9', 16), new string('9', 16), "FormMain.login_too_long") })
                {
                    var shown = app.AnswerInTurn(first, second, DialogResult.OK);
                    app.Click(app.Form.dlgHome, "button_modify_login");
                    Assert.Contains(App.Res(message), shown.Result[2]);
                    // The job ends asynchronously, so the next attempt waits for its flag to
                    // clear.
                    App.WaitFor(() => !app.Form.dlgHome.modify_login, what: "the end of the login change");
                }
                // Nine registers from 20243 cover the 8 code registers and the apply register
                // 20251, which must all still be zero.
                Assert.Equal(new ushort[9], Regs(20243, 9));
                Assert.Empty(Sim(s => s.Applied.ToArray()));
            });
        }

        [Fact]
        public void SoftwareInfoIsReadAndApplied()
        {
            Online(() =>
            {
                var home = app.Form.dlgHome;
                Change(s => { Text("Pump station").CopyTo(s.HoldingRegisters, 20226); Text("1.2").CopyTo(s.HoldingRegisters, 20234); });
                app.Click(home, "button_update_software_info");
                App.WaitFor(() => Field(home, "text_software_info_title") == "Pump station" && Field(home, "text_software_info_version") == "1.2", what: "the program title");
                app.Ui(() =>
                {
                    var title = App.Get<TextBox>(home, "text_software_info_title");
                    title.SelectAll();
                    // TextBox.MaxLength only limits typed input and not a Text assignment, so each
                    // character is sent as WM_CHAR through the protected WndProc. SelectAll first
                    // makes the typing replace "Pump station".
                    var wndProc = typeof(TextBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                    foreach (char c in "Well 7 at the north gate")
                    {
                        wndProc.Invoke(title, new object[] { Message.Create(title.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) }); // WM_CHAR: a typed character
                    }
                });
                app.Click(home, "button_apply_software_info");
                App.WaitFor(() => Sim(s => s.Applied.Contains(20242) && s.HoldingRegisters[82] == 0), what: "the apply");
                // Only the first 15 of the 24 typed characters were taken, which fills the 8 title
                // registers.
                Assert.Equal(Text("Well 7 at the n"), Regs(20226, 8));
                Assert.Equal(Text("1.2"), Regs(20234, 2));
            });
        }

        [Fact]
        public void LogCountersFollowTheController()
        {
            Online(() =>
            {
                app.Click(app.Form, "tool_log");
                App.WaitFor(() => Field(app.Form.dlgLog, "text_log_count") == "3", what: "the log count");
                Change(s => { s.InputRegisters[60] = 5; s.InputRegisters[61] = 1; s.InputRegisters[62] = 7; });
                // The count is read from two registers, with register 61 as the high word: 1 ×
                // 65536 + 5 = 65541. Register 62 gives the pending count of 7.
                App.WaitFor(() => Field(app.Form.dlgLog, "text_log_count") == "65541" && Field(app.Form.dlgLog, "text_log_pending_count") == "7", what: "the new counters");
            });
        }

        [Fact]
        public void LogDownloadsWholeOrRangeIntoTheGridAndExportsCsv()
        {
            string csv = Temp(".csv");
            Online(() =>
            {
                var log = app.Form.dlgLog;
                var grid = App.Get<DataGridView>(log, "grid_log");
                // Each row is flattened into its first four cells joined by ";". An empty cell
                // gives an empty field, as in "1;;tank_level;42".
                string[] Rows() => app.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value))).ToArray());
                app.Click(app.Form, "tool_log");
                App.WaitFor(() => Field(log, "text_log_count") == "3", what: "the log count");
                app.Click(log, "button_download_log");
                App.WaitFor(() => !log.update_log, what: "the log download");
                Assert.Equal(new[] { "1;;tank_level;42", "2;;flow;12.5", "3;X;pump_hours;1234" }, Rows());

                app.AnswerInTurn(csv);
                app.Click(log, "button_save_log");
                // The CSV has one line per grid row, with a timestamp added after the four cells.
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal(3, lines.Length);
                Assert.Matches(@"^3;X;pump_hours;1234;\d\d/\d\d/\d{4} \d\d:\d\d:\d\d$", lines[2]);

                app.Ui(() =>
                {
                    // The upper bound is set before the lower one, so the lower bound is never
                    // raised above the upper one on the way.
                    App.Get<NumericUpDown>(log, "numeric_register_to").Value = 3;
                    App.Get<NumericUpDown>(log, "numeric_register_from").Value = 2;
                });
                app.Click(log, "button_download_recent_log");
                App.WaitFor(() => !log.update_log_interval, what: "the range download");
                // A range download from 2 to 3 numbers its rows from 1 again.
                Assert.Equal(new[] { "1;;flow;12.5", "2;X;pump_hours;1234" }, Rows());

                // An upper bound past the count, with the lower one at the count, stops at the count.
                var bounds = app.Ui(() =>
                {
                    App.Get<NumericUpDown>(log, "numeric_register_from").Value = 1;
                    App.Get<NumericUpDown>(log, "numeric_register_to").Value = 2;
                    App.Get<NumericUpDown>(log, "numeric_register_from").Value = 3;
                    App.Get<NumericUpDown>(log, "numeric_register_to").Value = 5;
                    return (App.Get<NumericUpDown>(log, "numeric_register_from").Value, App.Get<NumericUpDown>(log, "numeric_register_to").Value);
                });
                Assert.Equal((3m, 3m), bounds);
            });
            File.Delete(csv);
        }

        [Fact]
        public void LogIsClearedOnlyAfterConfirming()
        {
            Online(() =>
            {
                app.Click(app.Form, "tool_log");
                var no = app.AnswerInTurn(DialogResult.No);
                app.Click(app.Form.dlgLog, "button_clear_log");
                Assert.Contains(App.Res("Log.clear_confirm"), no.Result[0]);
                // Answering No must leave the clear job unstarted.
                Assert.False(app.Form.dlgLog.clear_log);

                app.AnswerInTurn(DialogResult.Yes);
                app.Click(app.Form.dlgLog, "button_clear_log");
                App.WaitFor(() => Field(app.Form.dlgLog, "text_log_count") == "0", what: "the cleared log");
                // The simulator's log itself must be emptied, not only the counter shown.
                Assert.Empty(Sim(s => s.Log.ToArray()));
            });
        }

        [Fact]
        public void SmsMessagesAndPhonesAreReadEditedAndApplied()
        {
            Online(() =>
            {
                var sms = app.Form.dlgSMS;
                var grid = App.Get<DataGridView>(sms, "grid_messages");
                // A NUL character separates messages, so "ON\0OFF" gives two messages. Register
                // 20209 holds a bit per phone for the incoming check, and bit 0 is set for phone
                // 0.
                Change(s => { Text("ON\0OFF").CopyTo(s.HoldingRegisters, 19869); Text("+34600111222").CopyTo(s.HoldingRegisters, 20169); s.HoldingRegisters[20209] = 1; });
                app.Click(app.Form, "tool_sms");
                App.WaitFor(() => !sms.update_sms, what: "the SMS read");
                Assert.Equal(new[] { "ON", "OFF" }, app.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray()));
                Assert.Equal("+34600111222", Field(sms, "texto_celular0"));
                Assert.True(app.Ui(() => App.Get<CheckBox>(sms, "check_entrante0").Checked));

                // 599 characters are more than the message registers accept, so Apply must show
                // the limit message and not start.
                app.Ui(() => App.Get<TextBox>(sms, "text_message").Text = new string('x', 599));
                var refused = app.AnswerInTurn(DialogResult.OK);
                app.Click(sms, "button_apply_sms");
                Assert.Contains(App.Res("Sms.characters_exceeded"), refused.Result[0]);
                Assert.False(sms.apply_sms);

                app.Ui(() =>
                {
                    App.Get<TextBox>(sms, "text_message").Text = "PUMP FAIL";
                    App.Get<Button>(sms, "button_add").PerformClick();
                    grid.Rows[0].Cells[2].Value = "START";
                    // Clicking column 0 of row 1 removes that row. The registers checked below
                    // show that "OFF" is gone, leaving "START" and "PUMP FAIL".
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 1) });
                    App.Get<TextBox>(sms, "texto_celular1").Text = "600222333";
                    App.Get<CheckBox>(sms, "check_entrante1").Checked = true;
                });
                app.Click(sms, "button_apply_sms");
                App.WaitFor(() => Sim(s => s.Applied.Contains(20210) && s.HoldingRegisters[82] == 0), what: "the SMS apply");
                Assert.Equal(Text("START\0PUMP FAIL"), Regs(19869, 8));
                Assert.Equal(Text("+34600111222"), Regs(20169, 7));
                // Phone 1 starts 8 registers after phone 0, at 20177, and its 9 characters take 5
                // registers.
                Assert.Equal(Text("600222333"), Regs(20177, 5));
                // Phones 0 and 1 both have the incoming check set, which gives bits 0 and 1: 1 + 2
                // = 3.
                Assert.Equal(3, Regs(20209, 1)[0]);
            });
        }

        [Fact]
        public void ConfigurationFileSavedOfflineLoadsBackIntoEveryScreen()
        {
            string first = Temp(".json"), second = Temp(".json");
            // The script has one query( call, which is why exactly one query is expected after the
            // load.
            const string code = "slave(modbus_rs485_ext1, 1, 10, big_endian);\nuint level = query(holding_registers, 100, r);\nlevel = 3;\n";
            try
            {
                app.Ui(() =>
                {
                    App.Get<TextBox>(app.Form.dlgHome, "text_software_info_title").Text = "Pump station";
                    App.Get<TextBox>(app.Form.dlgCommunications, "text_ap_ssid").Text = "RTU-AP";
                    App.Get<NumericUpDown[]>(app.Form.dlgIO, "numeric_debounce")[13].Value = 321;
                    App.Get<TextBox>(app.Form.dlgSMS, "texto_celular0").Text = "+34600111222";
                    App.Get<TextBox>(FormMain.dlgScript, "text_code").Text = code;
                });
                SaveOffline(first);
                Assert.Equal("Pump station", JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(first)).info.title);
                // Reset restores the default configuration, so the reload has to bring back every
                // field; the empty script proves the reset took effect.
                app.Reset();
                Assert.Equal("", Field(FormMain.dlgScript, "text_code"));

                var shown = app.AnswerInTurn(first, DialogResult.OK);
                app.Click(app.Form, "tool_open_load");
                Assert.Contains(first, shown.Result[1]);
                Assert.Equal("Pump station", Field(app.Form.dlgHome, "text_software_info_title"));
                Assert.Equal("RTU-AP", Field(app.Form.dlgCommunications, "text_ap_ssid"));
                Assert.Equal(321, app.Ui(() => App.Get<NumericUpDown[]>(app.Form.dlgIO, "numeric_debounce")[13].Value));
                Assert.Equal("+34600111222", Field(app.Form.dlgSMS, "texto_celular0"));
                Assert.Equal(code, Field(FormMain.dlgScript, "text_code"));
                Assert.Single(FormMain.configuration.script.queries);
                SaveOffline(second);
                // Saving the loaded configuration again gives the same file, so a save and load
                // round trip loses nothing.
                Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
            }
            finally
            {
                app.Reset();
                File.Delete(first);
                File.Delete(second);
            }
        }

        [Fact]
        public void OpeningAFileThatIsNotAConfigurationSaysSo()
        {
            string file = Temp(".json");
            File.WriteAllText(file, "not a configuration");
            // The file is chosen, and two dialogs are answered with OK. The third text must be the
            // invalid format message.
            var shown = app.AnswerInTurn(file, DialogResult.OK, DialogResult.OK);
            app.Click(app.Form, "tool_open_load");
            Assert.Contains(App.Res("FormMain.invalid_format"), shown.Result[2]);
            // The Home title stays at its default, since nothing from the bad file was loaded.
            Assert.Equal("", Field(app.Form.dlgHome, "text_software_info_title"));
            File.Delete(file);
        }

        [Fact]
        public void DownloadWritesTheControllerConfigurationToAFile()
        {
            string file = Temp(".json");
            Online(() =>
            {
                Change(s => { Text("Pump station").CopyTo(s.HoldingRegisters, 20226); Text("RTU-AP").CopyTo(s.HoldingRegisters, 4005); Text("ON\0OFF").CopyTo(s.HoldingRegisters, 19869); });
                var shown = app.AnswerInTurn(file, DialogResult.OK);
                app.Click(app.Form, "tool_save_download");
                Assert.Contains(App.Res("FormMain.config_download_successful"), shown.Result[1]);
                var saved = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(file));
                Assert.Equal("Pump station", saved.info.title);
                Assert.Equal("RTU-AP", saved.wifi_ap.ssid);
                // The NUL-separated registers come back as two separate messages in the file.
                Assert.Equal(new[] { "ON", "OFF" }, saved.sms.messages);
            });
            File.Delete(file);
        }

        [Fact]
        public void UploadWritesEveryGroupOfTheFile()
        {
            string file = Temp(".json");
            var config = new Configuration();
            config.info.title = "Well 7";
            config.sms.messages.Add("ON");
            config.script.code = "int level;\n";
            // The file is built through the Configuration class itself, so the upload reads a file
            // in the program's own format.
            config.CreateJsonData();
            File.WriteAllText(file, JsonConvert.SerializeObject(config));
            Online(() =>
            {
                // The file is chosen, the upload is confirmed with Yes, and the result is answered
                // with OK.
                var shown = app.AnswerInTurn(file, DialogResult.Yes, DialogResult.OK);
                app.Click(app.Form, "tool_open_load");
                Assert.Contains(App.Res("FormMain.config_upload_successful"), shown.Result[2]);
                // Applied records the apply registers in write order, so the upload must write
                // these 13 groups in exactly this sequence.
                Assert.Equal(new[] { 20242, 4003, 4139, 5623, 5641, 20326, 19850, 19868, 20210, 20225, 5646, 4038, 4081 }, Sim(s => s.Applied.ToArray()));
                Assert.Equal(Text("Well 7"), Regs(20226, 4));
                Assert.Equal(Text("ON"), Regs(19869, 2));
                Assert.NotEqual(0, Regs(13648, 1)[0]);
                Assert.Equal(0, Regs(82, 1)[0]);
            });
            File.Delete(file);
        }

        [Fact]
        public void UploadingAFileThatIsNotAConfigurationWritesNothing()
        {
            string file = Temp(".json");
            File.WriteAllText(file, "not a configuration");
            Online(() =>
            {
                var shown = app.AnswerInTurn(file, DialogResult.Yes, DialogResult.OK);
                app.Click(app.Form, "tool_open_load");
                Assert.Contains(App.Res("FormMain.invalid_format"), shown.Result[2]);
                Change(s => s.InputRegisters[9] = 33);
                // A change in the battery label shows that the worker has made another pass, so
                // any late write from the refused upload would already be recorded in Applied.
                App.WaitFor(() => Field(app.Form.dlgHome, "label_bateria") == "33%", what: "the worker's next pass");
                Assert.Empty(Sim(s => s.Applied.ToArray()));
            });
            File.Delete(file);
        }

        [Fact]
        public void ClosingTheMainWindowKeepsTheConnectionSettingsForTheNextStart()
        {
            // Settings is reached through reflection. Its ip value is saved before the test and
            // written back afterwards, so later runs start from the same stored address.
            object settings = App.Settings;
            var ip = settings.GetType().GetProperty("ip");
            object before = ip.GetValue(settings);
            var ble = FormMain.bleClient;
            try
            {
                string shown = app.Ui(() =>
                {
                    var first = new FormMain();
                    first.Show();
                    App.Get<TextBox>(first.dlgHome, "text_ip").Text = "10.1.2.3";
                    first.Close();
                    // Reload rereads the stored settings, so the new form shows what closing the
                    // first form persisted, not a value held in memory.
                    settings.GetType().GetMethod("Reload").Invoke(settings, null);
                    using (var next = new FormMain())
                    {
                        return App.Get<TextBox>(next.dlgHome, "text_ip").Text;
                    }
                });
                Assert.Equal("10.1.2.3", shown);
            }
            finally
            {
                ip.SetValue(settings, before);
                settings.GetType().GetMethod("Save").Invoke(settings, null);
                // bleClient is static, so it is put back after the forms created here.
                FormMain.bleClient = ble;
            }
        }
    }
}
