using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVIRIX.Tests
{
    /// <summary>
    /// Shows a Form1 on the one UI thread that all tests share (Mono's Windows Forms serves one
    /// per process, as Program.Main has), and answers each message box shown (Yes where it asks,
    /// else OK), keeping its text.
    /// </summary>
    internal sealed class Harness : IDisposable
    {
        static Control ui;
        static Harness current;
        public Form1 Form;
        readonly List<string> messages = new List<string>();
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Harness()
        {
            if (ui == null)
            {
                var started = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    ui = new Control();
                    ui.CreateControl();
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => current?.AnswerMessageBoxes();
                    timer.Start();
                    started.Set();
                    Application.Run(new ApplicationContext());
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                started.WaitOne();
            }
            current = this;
            var shown = new ManualResetEvent(false);
            ui.Invoke((Action)(() =>
            {
                this.Form = new Form1();
                this.Form.Shown += (s, e) => shown.Set();
                this.Form.Show();
            }));
            Assert.True(shown.WaitOne(30000), "Form1 was not shown");
            // A user's click lands on an active window; the window manager activates it.
            WaitUntil(() => this.Get(() => System.Windows.Forms.Form.ActiveForm == this.Form), 10, "Form1 was not activated");
        }

        void AnswerMessageBoxes()
        {
            Form[] boxes;
            try
            {
                boxes = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return; // a box was opening on the worker thread; the next tick sees it
            }
            foreach (Form box in boxes)
            {
                if (box.GetType().Name != "MessageBoxForm" || this.answered.Contains(box))
                    continue;
                var buttons = box.Controls.OfType<Button>().ToList();
                var button = buttons.FirstOrDefault(b => b.Text == "Yes") ?? buttons.FirstOrDefault(b => b.Text == "OK");
                if (button == null)
                    continue;
                this.answered.Add(box);
                lock (this.messages)
                    this.messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                button.PerformClick();
            }
        }

        public T Get<T>(Func<T> read)
        {
            return (T)this.Form.Invoke(read);
        }

        public void Do(Action action)
        {
            this.Form.Invoke(action);
        }

        public T Control<T>(string name) where T : Control
        {
            return (T)this.Form.Controls[name];
        }

        /// <summary>Clicks a control as a user does: buttons by PerformClick, others by their Click event.</summary>
        public void Click(string name)
        {
            var control = this.Control<Control>(name);
            this.Form.BeginInvoke((Action)(() =>
            {
                if (control is Button button)
                    button.PerformClick();
                else
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            }));
        }

        /// <summary>Drops a file on the path box, raising its DragDrop event as Windows Forms does.</summary>
        public void Drop(string path)
        {
            var box = this.Control<TextBox>("textBox1");
            var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            this.Do(() => typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { args }));
        }

        public string[] Messages
        {
            get { lock (this.messages) return this.messages.ToArray(); }
        }

        public void WaitMessage(string text, int seconds = 60)
        {
            WaitUntil(() => this.Messages.Contains(text), seconds, "no message \"" + text + "\"; seen: " + string.Join(" | ", this.Messages));
        }

        public static void WaitUntil(Func<bool> condition, int seconds, string failure)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, failure);
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            ui.Invoke((Action)(() => this.Form.Close()));
        }

        /// <summary>
        /// Writes a firmware file of the given size at run time: the product tag at 500331 (when the
        /// file holds it), version "03" at 500243 and revision "01" at 500249.
        /// </summary>
        public static string WriteFirmware(int size, string tag = "GARDANO-IRDU")
        {
            var bytes = new byte[size];
            for (int i = 0; i < size; i++)
                bytes[i] = (byte)(i * 7 + i / 251);
            Encoding.ASCII.GetBytes("03").CopyTo(bytes, 500243);
            Encoding.ASCII.GetBytes("01").CopyTo(bytes, 500249);
            if (size >= 500331 + tag.Length)
                Encoding.ASCII.GetBytes(tag).CopyTo(bytes, 500331);
            string path = Path.Combine(Path.GetTempPath(), "firmware-" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }

    /// <summary>
    /// A virtual serial line: socat links a pseudo-terminal to a port name that
    /// SerialPort.GetPortNames lists, with the device stand-in or a second pseudo-terminal that the
    /// test opens on its other end.
    /// </summary>
    internal sealed class VirtualLine : IDisposable
    {
        public const string Port = "/dev/ttyUSB9";
        public const string DeviceEnd = "/tmp/pelvirix-device-end";
        readonly Process socat;

        VirtualLine(string otherEnd, string waitFor)
        {
            File.Delete(Port);
            File.Delete(DeviceEnd);
            this.socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 " + otherEnd) { UseShellExecute = false });
            Harness.WaitUntil(() => File.Exists(Port) && (waitFor == null || File.Exists(waitFor)), 10, "socat did not link " + Port);
        }

        /// <summary>The device stand-in, stubs/device.py, writing the image it receives to the given path.</summary>
        public static VirtualLine WithDevice(string image)
        {
            string device = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(VirtualLine).Assembly.Location), "../../../../stubs/device.py"));
            return new VirtualLine("EXEC:\"python3 " + device + " " + image + "\"", null);
        }

        /// <summary>The test plays the device at DeviceEnd.</summary>
        public static VirtualLine WithDeviceEnd()
        {
            return new VirtualLine("PTY,link=" + DeviceEnd + ",raw,echo=0", DeviceEnd);
        }

        /// <summary>Opens the device end for reading or for writing: under Mono one stream that does
        /// both reads back what it wrote.</summary>
        public static FileStream OpenDeviceEnd(FileAccess access)
        {
            return new FileStream(DeviceEnd, FileMode.Open, access, FileShare.ReadWrite, 1);
        }

        public void Dispose()
        {
            if (!this.socat.HasExited)
                this.socat.Kill();
            this.socat.WaitForExit();
        }
    }
}
