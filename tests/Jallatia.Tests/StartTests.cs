/*
 * Starts the whole main form with two ptys, one with a board attached at its far end and one left
 * silent. It then checks the menu bar, that Osc1 to Osc4 sit in panel1 to panel4, and the Device
 * menu.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartBuildsScopesAndMenusAndListsOnlyPortsWhereABoardAnswers()
        {
            using (var board = new StandIn())
            using (var silent = new StandIn(null))
            {
                var form = MainForm.Start();
                try
                {
                    Assert.Equal(new[] { "File", "Device", "View", "About" }, form.Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
                    for (int n = 1; n <= 4; n++)
                        Assert.Contains(form.Get<OscilloscopeWindow>("Osc" + n), form.Get<Panel>("panel" + n).Controls.Cast<Control>());

                    string[] entries = form.DeviceMenu().Select(i => i.Text).ToArray();
                    // Single fails if the answering board's port is listed more than once or not
                    // at all.
                    string entry = entries.Single(t => t.Contains(board.Port));
                    // The connect handler takes the first word as the port and needs the sensor name.
                    Assert.Equal(board.Port, entry.Split(' ')[0]);
                    Assert.Contains(Branding.Instance.SensorName(), entry);
                    // The silent line must be left out, and the two fixed entries close the list.
                    Assert.DoesNotContain(entries, t => t.Contains(silent.Port));
                    Assert.Equal(new[] { "Rescan Ports", "Disconnect" }, entries.Skip(entries.Length - 2));
                }
                finally
                {
                    MainForm.Close(form);
                }
            }
        }
    }
}
