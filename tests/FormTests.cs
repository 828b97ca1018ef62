/*
 * Drives Form1 through the shared Harness to check the startup window, closing, and loading a
 * firmware file by drop. A tagged file fills the path, version, revision and checksum boxes, while
 * a wrong tag or a short file raises a message box and leaves the boxes empty or hidden.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PELVIRIX.Tests
{
    public class FormTests
    {
        [Fact]
        public void Start_OpensMainWindowWithItsControlsAndResources()
        {
            using (var h = new Harness())
            {
                Assert.True(h.Get(() => h.Form.Visible));
                Assert.Equal("GARDANO-IRDU F/W Update Tool", h.Get(() => h.Form.Text));
                Assert.NotNull(h.Get(() => h.Form.Icon));
                Assert.NotNull(h.Get(() => h.Control<PictureBox>("pictureBox1").Image));
                Assert.Equal("Update Start", h.Get(() => h.Control<Button>("button_update").Text));
                Assert.Equal("Browse File", h.Get(() => h.Control<Button>("button_select").Text));
                Assert.Equal("Close", h.Get(() => h.Control<Button>("button_close").Text));
                Assert.Equal("", h.Get(() => h.Control<Label>("label_state").Text));
                // The version box stays hidden until a file has been accepted.
                Assert.False(h.Get(() => h.Control<TextBox>("textBox_ver").Visible));
            }
        }

        [Fact]
        public void Close_ClosesTheWindow()
        {
            using (var h = new Harness())
            {
                h.Click("button_close");
                // Click only posts the click, so the test polls for up to 10 seconds until closing
                // has disposed the form.
                Harness.WaitUntil(() => h.Form.IsDisposed, 10, "the window stayed open");
            }
        }

        [Fact]
        public void FirmwareFile_WithTheTag_ShowsVerRevAndCheckSum()
        {
            // 500343 bytes is exactly 500331 plus the 12-character tag, the smallest size that
            // still carries it.
            string path = Harness.WriteFirmware(500343);
            using (var h = new Harness())
            {
                h.Drop(path);
                // The expected checksum is the byte sum modulo 65535; a sum of 70000, for example,
                // gives 4465, shown as 0x1171.
                long sum = File.ReadAllBytes(path).Sum(b => (long)b) % 65535;
                Assert.Equal(path, h.Get(() => h.Control<TextBox>("textBox1").Text));
                // 03 and 01 are what WriteFirmware places at offsets 500243 and 500249.
                Assert.Equal("03", h.Get(() => h.Control<TextBox>("textBox_ver").Text));
                Assert.Equal("01", h.Get(() => h.Control<TextBox>("textBox_rev").Text));
                Assert.Equal("0x" + sum.ToString("X4"), h.Get(() => h.Control<TextBox>("textBox_cs").Text));
                Assert.True(h.Get(() => h.Control<TextBox>("textBox_cs").Visible));
                // An accepted file raises no message box.
                Assert.Empty(h.Messages);
            }
        }

        [Fact]
        public void FirmwareFile_WithAnotherTagOrTooShort_IsRefused()
        {
            using (var h = new Harness())
            {
                h.Drop(Harness.WriteFirmware(500343, "GARDANO-IRDX"));
                h.WaitMessage("The selected file is not an GARDANO-IRDU firmware update file.");
                Assert.Equal("", h.Get(() => h.Control<TextBox>("textBox1").Text));
                Assert.False(h.Get(() => h.Control<TextBox>("textBox_ver").Visible));

                // This file is one byte short of 500343, so WriteFirmware writes no tag and the
                // form rejects the file with a different message.
                h.Drop(Harness.WriteFirmware(500342));
                h.WaitMessage("The selected file is incorrect");
                Assert.Equal("", h.Get(() => h.Control<TextBox>("textBox1").Text));
                Assert.False(h.Get(() => h.Control<TextBox>("textBox_ver").Visible));
            }
        }
    }
}
