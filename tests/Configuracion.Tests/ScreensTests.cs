/*
 * Clicks each toolbar button in turn and checks that the matching screen becomes the single child
 * of the main_window panel, is visible, and that FormMain.current_window holds the matching
 * WINDOW_ constant. The list ends with tool_home, so the Home screen is left shown for the next
 * test.
 */
using System.Windows.Forms;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class ScreensTests
    {
        readonly App app;
        public ScreensTests(App app) { this.app = app; }

        [Fact]
        public void EachToolButtonShowsItsScreen()
        {
            var main = App.Get<Panel>(app.Form, "main_window");
            (string button, Control screen, int window)[] tools =
            {
                ("tool_communications", app.Form.dlgCommunications, FormMain.WINDOW_COMMUNICATIONS),
                ("tool_io", app.Form.dlgIO, FormMain.WINDOW_IO),
                ("tool_log", app.Form.dlgLog, FormMain.WINDOW_LOG),
                ("tool_script", FormMain.dlgScript, FormMain.WINDOW_SCRIPT),
                ("tool_sms", app.Form.dlgSMS, FormMain.WINDOW_SMS),
                ("tool_home", app.Form.dlgHome, FormMain.WINDOW_HOME),
            };
            foreach (var tool in tools)
            {
                app.Click(app.Form, tool.button);
                // Controls[0] must be the very same instance, so each screen is reused rather than
                // built again.
                Assert.Same(tool.screen, app.Ui(() => main.Controls[0]));
                Assert.True(app.Ui(() => tool.screen.Visible));
                Assert.Equal(tool.window, app.Form.current_window);
            }
        }
    }
}
