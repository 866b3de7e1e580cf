using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Jallatia.Tests
{
    /// <summary>Drives the main form as a user would: its menu items, buttons and timers.</summary>
    public static class MainForm
    {
        /// <summary>As Program.Main builds it.</summary>
        public static ezPyro_Evaluation_Tool Start()
        {
            SensorConfiguration.Instance.BoardNumber = SensorConfiguration.BoardType.SensorEvalTool;
            Branding.Instance.BrandType = Branding.BrandTypes.Zalridex;
            var form = new ezPyro_Evaluation_Tool();
            form.Show();
            Pump(200);
            return form;
        }

        public static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static T Get<T>(this ezPyro_Evaluation_Tool form, string name) { return DialogTests.Field<T>(form, name); }

        public static object Call(this ezPyro_Evaluation_Tool form, string method, params object[] args)
        {
            MethodInfo m = typeof(ezPyro_Evaluation_Tool).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(form, args);
        }

        public static PYDK_Asic_Arran_v01 Detector
        {
            get { return (PYDK_Asic_Arran_v01)typeof(ezPyro_Evaluation_Tool).GetField("Detector", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null); }
        }

        public static ToolStripItem[] DeviceMenu(this ezPyro_Evaluation_Tool form)
        {
            return form.Get<ToolStripMenuItem>("connectToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().ToArray();
        }

        /// <summary>Device menu > the port's entry, as the user picks it.</summary>
        public static void Connect(this ezPyro_Evaluation_Tool form, string port)
        {
            ToolStripItem item = form.DeviceMenu().First(i => i.Text.StartsWith(port + " "));
            form.Call("connectToolStripMenuItem_DropDownItemClicked", form.Get<ToolStripMenuItem>("connectToolStripMenuItem"), new ToolStripItemClickedEventArgs(item));
            Pump(500);
        }

        public static void Click(this ezPyro_Evaluation_Tool form, string button)
        {
            form.Get<Button>(button).PerformClick();
            Pump(100);
        }

        /// <summary>Device > Disconnect, then closes the form.</summary>
        public static void Close(ezPyro_Evaluation_Tool form)
        {
            if (Detector != null && Detector.isAlive())
                form.Get<ToolStripMenuItem>("disconnectToolStripMenuItem").PerformClick();
            form.Dispose();
        }
    }
}

namespace Jallatia.Tests
{
    public static class Ui
    {
        /// <summary>Raises a control's Click as the user's click does, whether or not its view is shown.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            MainForm.Pump(100);
        }

        /// <summary>
        /// Closes every message box that comes up while the form is open (as OK does) and counts
        /// them; their messages go into texts where it is given.
        /// </summary>
        public static Func<int> DismissMessageBoxes(Form owner, System.Collections.Generic.List<string> texts = null)
        {
            int count = 0;
            new Thread(() =>
            {
                var closed = new System.Collections.Generic.HashSet<Form>();
                while (!owner.IsDisposed)
                {
                    Thread.Sleep(100);
                    try
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.IsHandleCreated && f.GetType().Name == "MessageBoxForm").ToArray())
                        {
                            if (closed.Add(box))
                            {
                                if (texts != null) lock (texts) texts.Add(DialogTests.Field<string>(box, "msgbox_text"));
                                Interlocked.Increment(ref count);
                            }
                            box.BeginInvoke(new Action(() => { box.DialogResult = DialogResult.OK; box.Close(); }));
                        }
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            return () => count;
        }

        /// <summary>Pumps until the condition holds or the time is up.</summary>
        public static bool Until(Func<bool> condition, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!condition() && sw.ElapsedMilliseconds < ms) MainForm.Pump(50);
            return condition();
        }

        /// <summary>
        /// Runs the user's action on the first dialog of type T that a handler opens modally; it is
        /// looked for from another thread and the action posted to the dialog's own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> user) where T : Form
        {
            new Thread(() =>
            {
                for (int i = 0; i < 600; i++)
                {
                    Thread.Sleep(100);
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.IsHandleCreated);
                    if (dialog == null) continue;
                    dialog.BeginInvoke(new Action(() => user(dialog)));
                    // A modal loop started from a timer tick waits for the next message before it
                    // sees that the dialog closed: post a few.
                    for (int k = 0; k < 10 && dialog.IsHandleCreated; k++)
                    {
                        Thread.Sleep(100);
                        try { dialog.BeginInvoke(new Action(() => { })); } catch (Exception) { }
                    }
                    return;
                }
            }) { IsBackground = true }.Start();
        }
    }
}
