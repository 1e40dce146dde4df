using System;
using System.Windows.Forms;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class HomeTests
    {
        readonly App app;
        public HomeTests(App app) { this.app = app; }

        [Fact]
        public void ConnectOverTcpShowsTheControllerAndFollowsIt()
        {
            app.ConnectTcp();
            try
            {
                var home = app.Form.dlgHome;
                App.WaitFor(() => app.Ui(() => App.Get<Label>(home, "label_version_firmware").Text).Contains("4.0.03"), what: "the firmware label");
                lock (app.Sim.Lock) { app.Sim.InputRegisters[9] = 55; }
                App.WaitFor(() => app.Ui(() => App.Get<Control>(home, "label_bateria").Text).Contains("55"), what: "the battery label");
            }
            finally
            {
                app.Disconnect();
            }
        }
    }
}
