using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PELVIRIX.Tests
{
    public class UpdateTests
    {
        const string Image = "/tmp/pelvirix-device-image.bin";

        /// <summary>Drops the file on the path box and picks the stand-in's port from the port box.</summary>
        static void Pick(Harness h, string firmware)
        {
            h.Drop(firmware);
            // After this click the test waits up to 10 seconds for the port to appear in the box
            // before selecting it.
            h.Click("cbxComPort");
            Harness.WaitUntil(() => h.Get(() => h.Control<ComboBox>("cbxComPort").Items.Contains(VirtualLine.Port)), 10, "the port box does not list " + VirtualLine.Port);
            h.Do(() => h.Control<ComboBox>("cbxComPort").SelectedItem = VirtualLine.Port);
        }

        static void AssertIdle(Harness h)
        {
            // Waits up to 30 seconds for the update button to come back; the other controls must
            // then be enabled and the close button must no longer read Cancel.
            Harness.WaitUntil(() => h.Get(() => h.Control<Button>("button_update").Enabled), 30, "Update Start stayed disabled");
            Assert.True(h.Get(() => h.Control<Button>("button_select").Enabled));
            Assert.True(h.Get(() => h.Control<ComboBox>("cbxComPort").Enabled));
            Assert.Equal("Close", h.Get(() => h.Control<Button>("button_close").Text));
        }

        [Fact]
        public void Update_SendsTheFileToTheDevice()
        {
            File.Delete(Image);
            string firmware = Harness.WriteFirmware(500343);
            using (VirtualLine.WithDevice(Image))
            using (var h = new Harness())
            {
                Pick(h, firmware);
                h.Click("button_update");
                h.WaitMessage("Update completed.");
                AssertIdle(h);
                byte[] sent = File.ReadAllBytes(firmware);
                // The expected image is the file padded with 0xFF to a multiple of 128; 500343
                // bytes leave 119 in the last block, so 9 pad bytes give 500352.
                byte[] padded = sent.Concat(Enumerable.Repeat((byte)0xFF, 128 - sent.Length % 128)).ToArray();
                Assert.Equal(padded, File.ReadAllBytes(Image));

                // A second update straight after the first opens the same port again.
                File.Delete(Image);
                h.Click("button_update");
                Harness.WaitUntil(() => h.Messages.Count(m => m == "Update completed.") == 2, 60, "the second update did not complete; seen: " + string.Join(" | ", h.Messages));
                Assert.Equal(padded, File.ReadAllBytes(Image));
                // After two runs the process holds the port through exactly one descriptor.
                Assert.Equal(1, OpenCount(VirtualLine.Port));
            }
        }

        /// <summary>How many times this process holds the port open, from /proc/self/fd.</summary>
        static int OpenCount(string port)
        {
            // Counts entries in this process's fd directory whose link ends in the port's resolved
            // path; grep -c prints that count, which is then parsed.
            string script = "ls -l /proc/" + Process.GetCurrentProcess().Id + "/fd | grep -c \"$(readlink -f " + port + ")$\"";
            var ls = Process.Start(new ProcessStartInfo("sh", "-c '" + script + "'") { UseShellExecute = false, RedirectStandardOutput = true });
            string count = ls.StandardOutput.ReadToEnd();
            ls.WaitForExit();
            return int.Parse(count.Trim());
        }

        [Fact]
        public void Cancel_StopsTheTransferBetweenBlocks()
        {
            File.Delete(Image);
            // 4,000,000 bytes keep the transfer running long enough to cancel it after the first
            // blocks.
            string firmware = Harness.WriteFirmware(4000000);
            using (VirtualLine.WithDevice(Image))
            using (var h = new Harness())
            {
                Pick(h, firmware);
                h.Click("button_update");
                Harness.WaitUntil(() => h.Get(() => h.Control<ProgressBar>("progressBar_main").Value) > 0, 30, "no block was sent");
                Assert.Equal("Cancel", h.Get(() => h.Control<Button>("button_close").Text));
                h.Click("button_close");
                h.WaitMessage("Update interrupted.");
                // The harness answers the confirmation with Yes, so the stop goes ahead.
                Assert.Contains("Do you want to stop firmware update?", h.Messages);
                AssertIdle(h);
                // An interrupted transfer must leave no image file.
                Assert.False(File.Exists(Image));

                // Opening the port list after a run releases the port and lists the ports again.
                var box = h.Control<ComboBox>("cbxComPort");
                // Raises the drop-down event by reflection, as opening the list would.
                h.Do(() => typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty }));
                Assert.Contains(VirtualLine.Port, h.Get(() => box.Items.Cast<string>().ToArray()));
            }
        }

        [Fact]
        public void UpdateStart_WithoutFileOrPresentPort_IsRefused()
        {
            using (var h = new Harness())
            {
                // This port name does not exist on the system; with no file dropped yet, the first
                // click is refused for the missing file.
                h.Do(() => h.Control<ComboBox>("cbxComPort").Text = "/dev/ttyUSB98");
                h.Click("button_update");
                h.WaitMessage("COM or File is not selected.");

                h.Drop(Harness.WriteFirmware(500343));
                h.Click("button_update");
                // Now that a file is set, the refusal names the absent port.
                h.WaitMessage("The COM port(/dev/ttyUSB98) is not properly connected.");
                AssertIdle(h);
            }
        }

        [Fact]
        public void Update_DeviceRefusingAFrame_ShowsNoAck()
        {
            using (VirtualLine.WithDeviceEnd())
            using (var received = VirtualLine.OpenDeviceEnd(FileAccess.Read))
            using (var device = VirtualLine.OpenDeviceEnd(FileAccess.Write))
            using (var h = new Harness())
            {
                Pick(h, Harness.WriteFirmware(500343));
                h.Click("button_update");
                // The test plays the device here. The form's first byte must be 0x1B, which is
                // answered with NAK (0x15); the next byte must be SOH, and a second NAK makes the
                // form give up with ERROR NO RECV ACK.
                Assert.Equal(0x1B, received.ReadByte());
                Send(device, "\x15");
                Assert.Equal(SerialPortProcessor.SOH, received.ReadByte());
                Send(device, "\x15");
                h.WaitMessage("ERROR NO RECV ACK");
                AssertIdle(h);

                // A file that is gone by the time the update starts.
                string gone = Harness.WriteFirmware(500343);
                h.Drop(gone);
                File.Delete(gone);
                h.Click("button_update");
                // The failure text must name the deleted file's path.
                Harness.WaitUntil(() => h.Messages.Any(m => m.Contains(gone)), 30, "no failure shown; seen: " + string.Join(" | ", h.Messages));
                AssertIdle(h);
            }
        }

        [Fact]
        public void ReceiveData_SetsEachFlagFromWhatArrives_AndEachCheckReportsOnce()
        {
            using (VirtualLine.WithDeviceEnd())
            using (var device = VirtualLine.OpenDeviceEnd(FileAccess.Write))
            {
                var port = new SerialPortProcessor { PortName = VirtualLine.Port, BaudRate = 460800, DataBits = 8, Parity = Parity.None, StopBits = StopBits.One };
                // Calling every check once before starting drains any flag already set, since a
                // check reports a set flag only once.
                port.CheckRecvAck();
                port.CheckRecvNak();
                port.CheckRecvEm();
                port.CheckRecvSuccess();
                port.Start();
                try
                {
                    // The receive thread takes the first chunk and ends; the calls below read alone.
                    Send(device, "\x06");
                    Harness.WaitUntil(() => port.CheckRecvAck(), 10, "no ACK reported");
                    Assert.False(port.CheckRecvAck());

                    // Each chunk is read by a direct ReceiveData call and must make its own check
                    // return true once, then false.
                    var rules = new (string Chunk, Func<bool> Check)[]
                    {
                        ("\x15", port.CheckRecvNak),
                        ("\x19", port.CheckRecvEm),
                        ("FW SUCCESS\r\n", port.CheckRecvSuccess),
                    };
                    foreach (var rule in rules)
                    {
                        Send(device, rule.Chunk);
                        port.ReceiveData();
                        Assert.True(rule.Check(), "not reported: " + rule.Chunk);
                        Assert.False(rule.Check(), "reported twice: " + rule.Chunk);
                    }

                    // A word split across two reads is still found.
                    Send(device, "FW SUC");
                    port.ReceiveData();
                    Send(device, "CESS\r\n");
                    port.ReceiveData();
                    Assert.True(port.CheckRecvSuccess(), "not reported: SUCCESS in two reads");

                    // ACK or NAK past the first byte sets nothing.
                    Send(device, "x\x06\x15");
                    port.ReceiveData();
                    Assert.False(port.CheckRecvAck());
                    Assert.False(port.CheckRecvNak());
                    Assert.False(port.CheckRecvSuccess());
                }
                finally
                {
                    port.Close();
                }
            }
        }

        static void Send(FileStream device, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            // Flushes so the bytes reach the pseudo-terminal before the caller reads or waits.
            device.Write(bytes, 0, bytes.Length);
            device.Flush();
        }
    }
}
