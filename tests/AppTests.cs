using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using J1939TestApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace J1939TestApp.Tests
{
    /// <summary>
    /// Each test starts the main window on a fresh pair of bus files of the stand-in adapter.
    /// </summary>
    public class AppTests : IDisposable
    {
        private readonly string busIn = Path.GetTempFileName(), busOut = Path.GetTempFileName();
        private frmMain main;

        public AppTests()
        {
            Environment.SetEnvironmentVariable("RP1210_BUS_IN", busIn);
            Environment.SetEnvironmentVariable("RP1210_BUS_OUT", busOut);
            main = Start();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.Close();
            glVars.wItemsTable.Clear();
            foreach (string pid in new[] { "45", "100", "191", "300", "301" })
                glVars.J1587base.Remove(pid);
        }

        private static frmMain Start()
        {
            frmMain form = new frmMain();
            form.Show();
            return form;
        }

        private static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Pump(Func<bool> until, int ms = 3000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); !until() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        private void Send(string line)
        {
            File.AppendAllText(busIn, line + "\n");
        }

        /// <summary>Selects the PID's row in Watchable Items and presses Watch.</summary>
        private static Form Watch(string pid)
        {
            Form4 list = new Form4();
            list.Show();
            DataGridView grid = Get<DataGridView>(list, "dataGridView1");
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == pid).Cells[0];
            typeof(Form4).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, null });
            Application.DoEvents();
            return ((string[])glVars.J1587base[pid])[1] == "G" ? (Form)Form4.wParamFrm : Form4.wStateParamFrm;
        }

        private static string Status(Form form)
        {
            return Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text;
        }

        [Fact]
        public void Start_ConnectsToJ1708_RefusedConnectShowsErrorAndLeavesZero()
        {
            Assert.NotEqual(0, frmMain.nClientID);
            main.Close();
            Assert.Equal(0, frmMain.nClientID);

            Environment.SetEnvironmentVariable("RP1210_BUS_IN", "/nonexistent/j1708_in.txt");
            main = Start();
            Assert.Equal(0, frmMain.nClientID);
            Assert.Equal("Error #: 142. ERR_HARDWARE_NOT_RESPONDING", Get<Label>(main, "lblStatus").Text);
        }

        [Fact]
        public void WatchableItems_ListsRowsWhoseColumn8Is1()
        {
            Form4 list = new Form4();
            list.Show();
            var rows = Get<DataGridView>(list, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).OrderBy(s => s);
            Assert.Equal(new[] { "190 Engine Speed", "245 Total Vehicle Distance", "44 Attention/Warning Indicator Lamps Status",
                "70 Parking Brake Switch Status", "84 Road Speed" }, rows);
        }

        [Fact]
        public void Watch_NumericRow_OpensDialScaledFromTheRange()
        {
            Form3 rpm = (Form3)Watch("190");
            Assert.Equal(new[] { "0 to 16383.75", "0.25", "0", "RPM", "1000" }, new[] { rpm.dataRange, rpm.resolution, rpm.offset, rpm.units, rpm.timerValue });
            Assert.True(rpm.timerEnabled);
            Assert.True(glVars.wItemsTable.ContainsKey("190"));
            AGauge dial = Get<AGauge>(rpm, "aGauge1");
            Assert.Equal(new float[] { 0, 18, 2 }, new[] { dial.MinValue, dial.MaxValue, dial.ScaleLinesMajorStepValue });
            Assert.Equal("x1000 RPM", Get<Label>(rpm, "label1").Text);

            Form3 distance = (Form3)Watch("245");
            dial = Get<AGauge>(distance, "aGauge1");
            Assert.Equal(new float[] { 0, 700, 50 }, new[] { dial.MinValue, dial.MaxValue, dial.ScaleLinesMajorStepValue });
            Assert.Equal("x1000000 km", Get<Label>(distance, "label1").Text);

            // A single field may end with the ';' that ends each field.
            glVars.J1587base["100"] = new[] { "Terminated", "G", "1", "0 to 127.5", "1x8;", "0.5", "0", "psi", "1", "1000" };
            Assert.Equal(8, ((Form3)Watch("100")).BitsLen);
        }

        [Fact]
        public void Watch_StateRows_OpenStateWindowsWithTheirFields()
        {
            Form6 brake = (Form6)Watch("70");
            Assert.Equal(new ushort[,] { { 1, 7 }, { 1, 1 } }, brake.paramsBitsLen);
            Assert.Equal(new[] { "Reserved", "Parking Brake" }, brake.parameters);
            Assert.Equal(new[] { "Reserved", "Off;Set" }, brake.values);
            Assert.Equal(2, brake.ParamsNum);

            glVars.J1587base["45"] = new[] { "Terminated", "S", "1", "", "4x2;", "A;B;C;D", "Off;On;Error;Not available", "", "1", "1000" };
            Assert.Equal(new ushort[,] { { 4, 2 } }, ((Form6)Watch("45")).paramsBitsLen);
        }

        [Fact]
        public void Requests_AreSentOnTheTimerForPage1AndPage2Pids()
        {
            glVars.J1587base["300"] = new[] { "Page 2 numeric", "G", "1", "0 to 100", "1x8", "1", "0", "", "1", "100" };
            glVars.J1587base["301"] = new[] { "Page 2 states", "S", "1", "", "1x2", "A", "Off;On;Error;Not available", "", "1", "100" };
            foreach (string pid in new[] { "190", "44", "300", "301", "84" })
                Watch(pid);
            string[] expected = { "8 172 0 190", "8 172 0 44", "8 172 255 0 44", "8 172 255 0 45" };
            Pump(() => expected.All(File.ReadAllLines(busOut).Contains), 3000);
            Assert.Subset(File.ReadAllLines(busOut).ToHashSet(), expected.ToHashSet());
            Assert.DoesNotContain("8 172 0 84", File.ReadAllLines(busOut));
        }

        [Fact]
        public void SendError_ShowsTheAdapterTextAndStopsRequests()
        {
            Form dial = Watch("190"), lamps = Watch("44");
            // timer1 rewrites the status on its next tick, so every text shown is kept.
            var shown = new System.Collections.Generic.List<string>();
            foreach (Form form in new[] { dial, lamps })
            {
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1");
                status.TextChanged += (s, e) => shown.Add(status.Text.TrimEnd('\0'));
            }
            short id = frmMain.nClientID;
            frmMain.nClientID = (short)(id + 50);
            Func<Form, bool> stopped = form => !Get<System.Windows.Forms.Timer>(form, "timer2").Enabled;
            Pump(() => stopped(dial) && stopped(lamps));
            frmMain.nClientID = id;
            Assert.True(stopped(dial) && stopped(lamps));
            Assert.Equal(2, shown.Count(text => text == "Error #: 129. ERR_INVALID_CLIENT_ID"));
        }

        [Fact]
        public void Bus_StoresTheDataOfEachWatchedPidUnderItsMid()
        {
            foreach (string pid in new[] { "84", "190", "245", "300" })
                glVars.wItemsTable[pid] = new Hashtable();
            Send("128 84 100 190 32 78 245 4 1 2 3 4 110 50 255 44 7 254");
            Pump(() => ((Hashtable)glVars.wItemsTable["300"]).Count > 0);
            lock (glVars.wItemsSynch)
            {
                Assert.Equal(new[] { "100", "32 78", "1 2 3 4", "7" },
                    new[] { "84", "190", "245", "300" }.Select(pid => ((Hashtable)glVars.wItemsTable[pid])["128"]));
                Assert.False(glVars.wItemsTable.ContainsKey("110"));
            }
        }

        [Fact]
        public void Reply_MovesTheDial_SilenceResetsIt_NextReplyClearsTheReset()
        {
            Form3 rpm = (Form3)Watch("190");
            AGauge dial = Get<AGauge>(rpm, "aGauge1");
            // The offset is scaled with the raw value on an "x1000" dial: 20000 - 1000 shows 19.
            glVars.J1587base["191"] = new[] { "Offset", "G", "1", "-1000 to 64535", "2x8", "1", "-1000", "RPM", "1", "1000" };
            AGauge offsetDial = Get<AGauge>(Watch("191"), "aGauge1");
            Send("128 190 32 78 191 32 78");
            Pump(() => dial.Value == 5 && offsetDial.Value == 19);
            Assert.Equal(new[] { "5000", "RPM" }, dial.CapsText.Take(2));
            Assert.Equal("19000", offsetDial.CapsText[0]);
            Assert.Equal("Response from MID: 128 (Engine #1)", Status(rpm));

            Pump(() => glVars.resetGauges, 6000);
            Pump(() => dial.Value == 0);
            Assert.Equal("No Response from vehicle", Status(rpm));

            Send("128 190 0 0");
            Pump(() => !glVars.resetGauges);
            Assert.False(glVars.resetGauges);
        }

        [Fact]
        public void Reply_ShowsTheStateTextsItsBitsSelect_ReservedFieldsHaveNoLabel()
        {
            Form lamps = Watch("44"), brake = Watch("70");
            Send("136 44 6 70 128");
            Pump(() => Status(lamps).StartsWith("Response") && Status(brake).StartsWith("Response"));
            Assert.Equal(new[] { "Error", "On", "Off", null }, Get<Label[]>(lamps, "lblValue").Select(l => l?.Text));
            Assert.Equal(new[] { null, "Set" }, Get<Label[]>(brake, "lblValue").Select(l => l?.Text));
            Assert.Equal("Response from MID: 136 (Brakes, Power Unit)", Status(lamps));
        }

        [Fact]
        public void ClosingAWatchWindow_StopsTrackingItsPid()
        {
            Watch("190").Close();
            Watch("44").Close();
            Assert.Empty(glVars.wItemsTable);
        }

        [Fact]
        public void SeparateElements_TrailingSeparatorAddsNoEmptyPiece()
        {
            var pieces = new System.Collections.Generic.List<string>();
            glVars.SeparateElements(pieces, ";", "4x1;4x1;");
            Assert.Equal(new[] { "4x1", "4x1" }, pieces);
            pieces.Clear();
            glVars.SeparateElements(pieces, ";", "Off;On;Error;Not available");
            Assert.Equal(new[] { "Off", "On", "Error", "Not available" }, pieces);
        }

        [Fact]
        public void GetDevice_NamesKnownMidsAndUnknownOnes()
        {
            Assert.Equal("Transmission", glVars.GetDevice("130"));
            Assert.Equal("Unknown", glVars.GetDevice("200"));
        }
    }
}
