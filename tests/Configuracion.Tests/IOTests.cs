/*
 * Checks that the IO screen follows the controller. It shows the digital and analog points that
 * the reported model and expansion slots give, and it follows their changes. Clicking an output
 * writes the coil, and Apply writes the IO configuration registers. Each test runs through
 * OnIOScreen, which snapshots the simulator's points and IO configuration registers under the
 * simulator's lock, lets the test set them up, connects over TCP and opens the screen. Afterwards
 * it disconnects and restores both the simulator and the program's configuration.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class IOTests
    {
        readonly App app;
        public IOTests(App app) { this.app = app; }

        IO Screen => app.Form.dlgIO;
        CheckBox[] Inputs => App.Get<CheckBox[]>(Screen, "check_inputs");
        CheckBox[] Outputs => App.Get<CheckBox[]>(Screen, "check_outputs");
        NumericUpDown[] Debounce => App.Get<NumericUpDown[]>(Screen, "numeric_debounce");
        /// <summary>
        /// Reads the text of analog label i on the UI thread. The labels read "AIi: value" while
        /// connected and "AIi: --" after a disconnect.
        /// </summary>
        string Analog(int i) => app.Ui(() => App.Get<Label[]>(Screen, "label_analog")[i].Text);

        /// <summary>
        /// Connects over TCP, opens the IO screen and runs the body; afterwards disconnects, gives the stand-in
        /// back its IO image and the program its default configuration (the screen read the device's).
        /// </summary>
        void OnIOScreen(Action<RtuSimulator.Simulator> setup, Action body)
        {
            // The snapshot covers the first 14 coils, inputs and input registers, and the 18
            // holding registers from 19851 through 19868. The setup callback runs inside the same
            // lock, so the program never polls a half-prepared state.
            bool[] coils, inputs;
            ushort[] ir, hr;
            lock (app.Sim.Lock)
            {
                coils = app.Sim.Coils.Take(14).ToArray();
                inputs = app.Sim.Inputs.Take(14).ToArray();
                ir = app.Sim.InputRegisters.Take(14).ToArray();
                hr = app.Sim.HoldingRegisters.Skip(19851).Take(18).ToArray();
                setup(app.Sim);
            }
            app.ConnectTcp();
            try
            {
                app.Click(app.Form, "tool_io");
                body();
            }
            finally
            {
                app.Disconnect();
                lock (app.Sim.Lock)
                {
                    coils.CopyTo(app.Sim.Coils, 0);
                    inputs.CopyTo(app.Sim.Inputs, 0);
                    ir.CopyTo(app.Sim.InputRegisters, 0);
                    hr.CopyTo(app.Sim.HoldingRegisters, 19851);
                }
                app.Reset();
            }
        }

        [Fact]
        public void ShowsTheControllersPointsAndFollowsThem()
        {
            OnIOScreen(sim =>
            {
                sim.InputRegisters[11] = 4;     // DIN V1: DI 0-7, DO 0-7
                sim.InputRegisters[12] = 7;     // slot 1: inputs module, DI 8-10
                sim.InputRegisters[13] = 5;     // slot 2: outputs module, DO 11-13
                for (int i = 0; i < 8; i++)
                {
                    sim.InputRegisters[i] = (ushort)(100 + i);
                }
                sim.Inputs[2] = sim.Inputs[9] = true;
                sim.Coils[1] = sim.Coils[12] = true;
            }, () =>
            {
                // AI7 is the last analog value set above, so once it shows 107 the first full poll
                // has reached the screen.
                App.WaitFor(() => Analog(7) == "AI7: 107", what: "the analog values");
                app.Ui(() =>
                {
                    for (int i = 0; i < 14; i++)
                    {
                        // With model 4 and slots 7 and 5, inputs 0-7 plus 8-10 are visible (i <
                        // 11), and outputs 0-7 plus 11-13 are visible (i < 8 or i > 10).
                        Assert.Equal(i < 11, Inputs[i].Visible);
                        Assert.Equal(i < 8 || i > 10, Outputs[i].Visible);
                        Assert.Equal(i == 2 || i == 9, Inputs[i].Checked);
                        Assert.Equal(i == 1 || i == 12, Outputs[i].Checked);
                    }
                });
                lock (app.Sim.Lock)
                {
                    app.Sim.InputRegisters[11] = 3;     // IP68 V1: DI 0-1, DO 0
                    app.Sim.InputRegisters[12] = 15;
                    app.Sim.InputRegisters[0] = 555;
                    app.Sim.Inputs[1] = true;
                    app.Sim.Coils[0] = true;
                }
                // Only analog 0 changes to 555, so seeing it proves that the poll after the model
                // change has arrived.
                App.WaitFor(() => Analog(0) == "AI0: 555", what: "the new analog value");
                app.Ui(() =>
                {
                    Assert.Equal(new[] { true, true, false }, Inputs.Take(3).Select(c => c.Visible));
                    Assert.Equal(new[] { true, false }, Outputs.Take(2).Select(c => c.Visible));
                    Assert.True(Inputs[1].Checked && Outputs[0].Checked);
                    // Inputs 2 and 9 are still set in the simulator, but they now lie outside the
                    // model's points, so they must show as unchecked.
                    Assert.False(Inputs[2].Checked || Inputs[9].Checked);
                });
                // After a disconnect the analog values are shown as "--" and the outputs are
                // disabled, so they can no longer be clicked.
                app.Disconnect();
                Assert.Equal("AI0: --", Analog(0));
                Assert.False(app.Ui(() => Outputs[0].Enabled));
            });
        }

        [Fact]
        public void ClickingAnOutputTogglesTheCoil()
        {
            OnIOScreen(sim => { }, () =>
            {
                App.WaitFor(() => app.Ui(() => Outputs[3].Visible && Outputs[3].Enabled), what: "output 3");
                // CheckBox has no public PerformClick, so the protected OnClick is invoked through
                // reflection to raise a click as a user would.
                MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Clicking twice checks that the coil is both set and cleared, and that the
                // checkbox shows what the controller reports after each write.
                foreach (bool state in new[] { true, false })
                {
                    app.Ui(() => click.Invoke(Outputs[3], new object[] { EventArgs.Empty }));
                    App.WaitFor(() => { lock (app.Sim.Lock) { return app.Sim.Coils[3] == state; } }, what: "coil 3");
                    App.WaitFor(() => app.Ui(() => Outputs[3].Checked) == state, what: "output 3 shown");
                }
            });
        }

        [Fact]
        public void ApplyWritesTheIORegisters()
        {
            // device[0] and device[1] are written to 19851 and 19852. Debounce[i] maps to register
            // 19852 + i, which is device[i + 1], so Debounce[13] shows device[14] = 23. device[16]
            // (register 19867) holds the red LED selection.
            ushort[] device = { 2, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 1, 5 };
            OnIOScreen(sim => device.CopyTo(sim.HoldingRegisters, 19851), () =>
            {
                App.WaitFor(() => app.Ui(() => Debounce[13].Value) == 23, what: "the device's IO configuration");
                int applied;
                // Applied is not cleared between IO tests, so writes to the IO apply register
                // 19868 are counted before the click and the wait is for that count to grow.
                lock (app.Sim.Lock) { applied = app.Sim.Applied.Count(r => r == 19868); }
                app.Ui(() =>
                {
                    Debounce[4].Value = 250;
                    App.Get<ComboBox>(Screen, "combo_red_led").SelectedIndex = 3;
                });
                app.Click(Screen, "button_apply_io");
                App.WaitFor(() => { lock (app.Sim.Lock) { return app.Sim.Applied.Count(r => r == 19868) > applied; } }, what: "the IO apply register");
                // Debounce[4] is device[5], and the red LED combo is device[16]. Every other
                // register must keep its value from the device.
                device[5] = 250;
                device[16] = 3;
                lock (app.Sim.Lock)
                {
                    Assert.Equal(device, app.Sim.HoldingRegisters.Skip(19851).Take(17));
                }
            });
        }
    }
}
