/*
 * Lets a user pick a firmware image, checks it by a product tag at a fixed offset, and sends it
 * over a serial port in 128-byte blocks laid out as in XMODEM with an 8-bit checksum. A file from
 * the dialog or a drop goes through Set_VerRev, which sets filename and fileSize and shows
 * version, revision and checksum. The update button opens SerialPortProcessor and starts
 * backgroundWorker1, whose DoWork runs the transfer. Each ReportProgress call advances state_mode,
 * which picks label text and progress steps; RunWorkerCompleted restores idle controls. Cancel
 * sets comp_message and asks the worker to stop.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PELVIRIX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Port wrapper for the current run; replaced on every update start, and closed first when
        /// serial_start is 1.
        /// </summary>
        private SerialPortProcessor clsSerial;
        /// <summary>
        /// Set to 1 once a port has been opened; tells the update start and the port-list refresh
        /// that clsSerial has a port to close.
        /// </summary>
        int serial_start;
        private string[] file_name_fw_fpga = new string[4];
        private string filename;
        System.IO.FileStream fs;
        /// <summary>
        /// Byte length of the selected file, set by Set_VerRev and again by sendFirmwareDataMcu;
        /// ProgressChanged uses it for the progress bar maximum.
        /// </summary>
        int fileSize;
        /// <summary>
        /// Progress stage read by backgroundWorker1_ProgressChanged: stages 0 to 2 advance by one
        /// per report, 3 steps the bar, 4 marks completion; RunWorkerCompleted and a failed port
        /// open set it back to 0.
        /// </summary>
        int state_mode = 0;

        /// <summary>
        /// Text shown by WriteProcess when the transfer routine returns true: the completion text
        /// on success, or the interruption text set when the user cancels.
        /// </summary>
        private string comp_message = "";

        public Form1()
        {
            InitializeComponent();
        }

        /*-------------------------------*/
        // event method
        /*-------------------------------*/
        private void Form1_Load(object sender, EventArgs e)
        {

            // Clears the designer's placeholder status text; the version fields and progress bar
            // stay hidden until a valid file or an update shows them.
            label_state.Text = "";

            progressBar_main.Hide();
            textBox_ver.Hide();
            textBox_rev.Hide();
            textBox_cs.Hide();
            label_ver.Hide();
            label_rev.Hide();
            label_cs.Hide();

            /* Fix Form Size */
            this.MaximumSize = Size;
            // Pinning both limits to the current size keeps the sizable tool-window border from
            // resizing the form.
            this.MinimumSize = Size;

            // BackGround Worker
            backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // These handlers are attached once, when the form loads, so every update run reuses
            // the same worker.
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
        }

        private void button_select_Click(object sender, EventArgs e)
        {
            // Clears the previous file's details before the dialog opens, so a cancelled dialog
            // leaves the path box empty and checkInputValue refuses the update.
            textBox_ver.Text = "";
            textBox_rev.Text = "";
            textBox1.Text = "";

            textBox_ver.Hide();
            textBox_rev.Hide();
            textBox_cs.Hide();
            label_ver.Hide();
            label_rev.Hide();
            label_cs.Hide();

            var fd = new OpenFileDialog()
            {
                Filter = "Binary File(*.bin)|*.bin|All File(*.*)|*.*",
                FilterIndex = 1,
                Title = "Please choose F/W update file.",
                RestoreDirectory = true,
                CheckFileExists = true,
                CheckPathExists = true
            };

            // Only an OK result takes the path; CheckFileExists makes the dialog accept only an
            // existing file.
            if (fd.ShowDialog() == DialogResult.OK)
            {
                this.filename = fd.FileName;
                this.textBox1.Text = fd.FileName;
                // Set_VerRev checks the product tag and clears the path again on a mismatch or an
                // unreadable file.
                this.Set_VerRev();
            }
        }

        private void button_write_Click(object sender, EventArgs e)
        {

            // Both a port name and a path must be present; the path box only keeps a file that
            // Set_VerRev accepted, since it clears the box otherwise.
            if (!this.checkInputValue())
            {
                MessageBox.Show("COM or File is not selected.", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // The name must match one of the system's current port names exactly, so a port
            // unplugged since the list was built is refused here.
            if (this.Check_PortExist(cbxComPort.Text) == false)
            {
                MessageBox.Show("The COM port(" + cbxComPort.Text + ") is not properly connected.");
                return;
            }

            // Locks the inputs for the run and turns Close into Cancel; button_close_Click uses
            // that text to choose between closing and cancelling.
            this.button_update.Enabled = false;
            this.button_select.Enabled = false;
            this.cbxComPort.Enabled = false;
            this.button_close.Text = "Cancel";

            progressBar_main.Show();
            // Maximum stays 0 until the second progress report sets it from fileSize; each block
            // then advances the bar by Step, the 128-byte block size.
            progressBar_main.Maximum = 0;
            progressBar_main.Minimum = 0;
            progressBar_main.Step = 128;

            // COM port open.
            try
            {
                this.label_state.Text = "In preparing for update...";
                // Releases the previous run's port first, as the port-list refresh does, so the
                // same port can be opened again.
                if (this.serial_start == 1)
                {
                    this.clsSerial.Close();
                }
                this.clsSerial = new SerialPortProcessor();
                this.clsSerial.PortName = this.cbxComPort.Text;
                // 460800 baud, 8 data bits, no parity, one stop bit; Start opens the port and
                // launches the receive thread, and the one-second pause gives it time before the
                // worker begins.
                this.clsSerial.BaudRate = 460800;
                this.clsSerial.DataBits = 8;
                this.clsSerial.Parity = Parity.None;
                this.clsSerial.StopBits = StopBits.One;
                this.clsSerial.Start();
                this.serial_start = 1;
                Thread.Sleep(1000);
            }
            catch (System.UnauthorizedAccessException)
            {
                // Only an access-denied open is caught here; the same idle state that
                // RunWorkerCompleted restores is set before returning.
                MessageBox.Show("The COM port(" + cbxComPort.Text + ") is not properly connected.");
                this.state_mode = 0;
                progressBar_main.Value = 0;
                progressBar_main.Hide();
                this.button_update.Enabled = true;
                this.button_select.Enabled = true;
                this.cbxComPort.Enabled = true;
                this.button_close.Text = "Close";
                this.label_state.Text = "";
                return;
            }

            // The transfer runs on the worker so the wait loops' polling and sleeps do not freeze
            // the form.
            backgroundWorker1.RunWorkerAsync();
        }


        private void button_close_Click(object sender, EventArgs e)
        {
            // The button's text marks the state: Close when idle, Cancel while a run is going.
            if (this.button_close.Text == "Close")
            {
                Form.ActiveForm.Close();
                return;
            }

            if (MessageBox.Show("Do you want to stop firmware update?", "Message", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.comp_message = "Update interrupted.";
                // CancelAsync only sets CancellationPending; the worker stops at its next check in
                // the wait loops or the block loop, and WriteProcess then shows the interruption
                // text.
                backgroundWorker1.CancelAsync();
            }
        }

        /// <summary>
        /// Waits for the device's NAK after ESC. Each pass calls ReceiveData, which itself loops
        /// until a chunk arrives or an ACK or NAK flag is pending, so the 100000 cap counts passes,
        /// each with a 1 ms sleep. A pending cancellation returns true, so the caller does not
        /// report a missing NAK.
        /// </summary>
        private bool WaitNak()
        {
            bool nak_flag = false;
            long cnt = 0;
            while (nak_flag == false && cnt < 100000)
            {
                this.clsSerial.ReceiveData();
                Thread.Sleep(1);
                nak_flag = this.clsSerial.CheckRecvNak();
                cnt++;

                if (backgroundWorker1.CancellationPending == true)
                {
                    return true;
                }
            }

            return nak_flag;
        }


        /// <summary>
        /// Waits for ACK after a block or EOT. A NAK returns false at once, the same as no ACK
        /// within 100000 passes, and the caller reports the error; cancellation returns true so the
        /// caller reaches its own cancellation check.
        /// </summary>
        private bool WaitAck()
        {
            bool ack_flag = false;
            long cnt = 0;

            while (ack_flag == false && cnt < 100000)
            {
                if (backgroundWorker1.CancellationPending == true)
                {
                    return true;
                }

                this.clsSerial.ReceiveData();
                Thread.Sleep(1);
                ack_flag = this.clsSerial.CheckRecvAck();
                cnt++;

                if (this.clsSerial.CheckRecvNak() == true)
                {
                    return false;
                }
            }

            return ack_flag;
        }

        /// <summary>
        /// Same ACK wait written as a for loop but without the NAK exit: only an ACK, 100000 passes
        /// or cancellation ends it.
        /// </summary>
        private bool WaitAck_forESC()
        {
            bool ack_flag = false;
            long cnt = 0;

            for (; ; )
            {
                if (backgroundWorker1.CancellationPending == true)
                {
                    return true;
                }

                this.clsSerial.ReceiveData();
                Thread.Sleep(1);
                ack_flag = this.clsSerial.CheckRecvAck();
                cnt++;
                if (cnt >= 100000) break;
                if (ack_flag == true) break;
            }

            return ack_flag;
        }

        /// <summary>
        /// Waits for ReceiveData to find the text SUCCESS in the incoming stream, up to 100000
        /// passes; cancellation returns true as in the other wait loops.
        /// </summary>
        private bool WaitSuccess()
        {
            bool success_flag = false;
            long cnt = 0;

            while (success_flag == false && cnt < 100000)
            {
                if (backgroundWorker1.CancellationPending == true)
                {
                    return true;
                }

                this.clsSerial.ReceiveData();
                Thread.Sleep(1);
                success_flag = this.clsSerial.CheckRecvSuccess();
                cnt++;
            }

            return success_flag;
        }

        /// <summary>
        /// A false result means sendFirmwareDataMcu has already shown its error, so only a true
        /// result, completion or cancellation, shows comp_message, which is then cleared for the
        /// next run.
        /// </summary>
        private void WriteProcess()
        {
            if (sendFirmwareDataMcu() == false)
            {
                return;
            }

            Thread.Sleep(1000);
            MessageBox.Show(comp_message);
            comp_message = "";

        }

        private void cbxComPort_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the port list each time the list opens, so ports added or removed since the
        /// last opening appear.
        /// </summary>
        private void cbxComPort_DropDown(object sender, EventArgs e)
        {

            string[] sPortName;
            int i, iPortNo;

            sPortName = SerialPort.GetPortNames();
            iPortNo = sPortName.Length;

            // Closes the port held since the last update, as the update start does before opening
            // a new one.
            if (this.serial_start == 1)
            {
                this.clsSerial.Close();
            }

            cbxComPort.Items.Clear();

            for (i = 0; i < iPortNo; i++)
            {
                this.cbxComPort.Items.Add(sPortName[i]);
            }

            return;

        }


        /// <summary>
        /// Loads the whole file into memory, sends ESC and waits for NAK, then sends the image in
        /// 132-byte frames that each need an ACK, and ends with EOT and a final ACK. Returns false
        /// after showing an error, or true on completion or when cancellation is seen. Each
        /// ReportProgress call drives one state_mode step in ProgressChanged, so their number and
        /// order matter.
        /// </summary>
        private bool sendFirmwareDataMcu()
        {
            fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            this.fileSize = (int)fs.Length;
            byte[] bytes = new byte[this.fileSize];
            int len = this.fileSize;
            int len_read;
            int total = 0;

            byte[] send_buff = new byte[128 + 4];

            byte[] update_data = new byte[128];

            byte checksum;
            ushort block_num = 1;

            int sent_size = 0;      // [byte]

            // File Load.
            backgroundWorker1.ReportProgress(1);
            // Read may return fewer bytes than asked, so the loop keeps reading in chunks of up to
            // 128 until the whole length is in bytes.
            while (len > 0)
            {
                len_read = fs.Read(bytes, total, System.Math.Min(128, len));
                total += len_read;
                len -= len_read;
            }
            fs.Dispose();

            // Second report: switches the label to the connection check and sets the progress bar
            // maximum.
            backgroundWorker1.ReportProgress(1);

            if (backgroundWorker1.CancellationPending == true)
            {
                return true;
            }

            // Send ESC
            this.clsSerial.SendEsc();
            ushort i;
            // The device answers ESC with NAK to show it is ready for the first block; the third
            // report after this switches the label to Updating.
            if (this.WaitNak() == false)
            {
                MessageBox.Show("ERROR NO RECV NAK", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            backgroundWorker1.ReportProgress(1);

            while (sent_size < this.fileSize)
            {
                if (backgroundWorker1.CancellationPending == true)
                {
                    return true;
                }

                // Frame layout: SOH, block number, its complement, 128 data bytes, checksum. Block
                // 1 sends 0x01 and 0xFE.
                send_buff[0] = SerialPortProcessor.SOH;
                send_buff[1] = (byte)block_num;
                send_buff[2] = (byte)(255 - block_num);

                // The last partial block is prefilled with 0xFF and the remaining file bytes are
                // copied over it, so a 300-byte file goes out as 128, 128, then 44 data bytes plus
                // 84 bytes of 0xFF.
                if (this.fileSize - sent_size < 128)
                {
                    for (i = 0; i < 128; i++)
                    {
                        update_data[i] = 0xFF;
                    }
                    System.Array.Copy(update_data, 0, send_buff, 3, 128);

                    System.Array.Copy(bytes, sent_size, send_buff, 3, this.fileSize - sent_size);

                }
                else
                {
                    System.Array.Copy(bytes, sent_size, send_buff, 3, 128);
                }

                // The checksum is the 8-bit sum of the 128 data bytes, wrapping past 255.
                // sent_size grows by 128 per frame even for the padded last one, so it passes
                // fileSize and ends the loop; for 300 bytes it reaches 384 after three frames.
                checksum = 0;
                for (i = 3; i < (128 + 3); i++)
                {
                    checksum = (byte)(checksum + send_buff[i]);
                    sent_size++;
                }
                send_buff[131] = checksum;

                this.clsSerial.WriteData(send_buff);

                // The block is not sent again; a NAK or a timeout ends the transfer with an error.
                if (this.WaitAck() == false)
                {
                    MessageBox.Show("ERROR NO RECV ACK", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }

                block_num++;
                Application.DoEvents();

                // ProgressBar
                backgroundWorker1.ReportProgress(1);
            }

            // EOT
            this.clsSerial.SendEot();
            // After EOT the device must ACK; on failure the message asks the user to switch the
            // device off before trying again.
            if (this.WaitAck() == false)
            {
                MessageBox.Show("ERROR NO RECV ACK" + System.Environment.NewLine
                    + "Turn off the GARDANO-IRDU and start again from the beginning.", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // Set before the last report so ProgressChanged shows the completion text and hides
            // the bar instead of taking another step.
            this.state_mode = 4;
            backgroundWorker1.ReportProgress(1);

            comp_message = "Update completed.";

            return true;
        }

        /// <summary>
        /// Checks only that both boxes hold text; whether the port exists is checked separately by
        /// Check_PortExist.
        /// </summary>
        private bool checkInputValue()
        {
            if (this.cbxComPort.Text == "" || this.textBox1.Text == "")
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Refills the port list from the system and selects the first port when any exist; with
        /// none, the list stays empty.
        /// </summary>
        private void Set_EnablePort()
        {
            string[] sPortName;
            sPortName = SerialPort.GetPortNames();    // get port name
            this.cbxComPort.Items.Clear();
            if (sPortName.Length > 0)
            {

                for (int i = 0; i < sPortName.Length; i++)
                {
                    this.cbxComPort.Items.Add(sPortName[i]);    // add port name to combo box
                }

                this.cbxComPort.SelectedIndex = 0;  // show port name
            }

        }

        private bool Check_PortExist(string port)
        {
            bool ret_code = false;
            string[] sPortName = SerialPort.GetPortNames();

            foreach (string name in sPortName)
            {
                if (name == port) { ret_code = true; break; }
            }
            return ret_code;
        }

        /// <summary>
        /// Runs on a pool thread with fixed one-second pauses before and after the transfer; an
        /// exception thrown here reaches RunWorkerCompleted through e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(1000);
            this.WriteProcess();
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Runs on the UI thread once per ReportProgress. In states 0 to 2 each call shows the next
        /// stage label and moves on; state 3 advances the bar one step per block; state 4 shows
        /// completion and hides the bar.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.state_mode == 0)
            {
                this.label_state.Text = "File Loading...";
                this.label_state.Refresh();
                this.state_mode++;
                return;
            }

            if (this.state_mode == 1)
            {
                this.label_state.Text = "COM Port Connect Checking...";
                // The 500 added to fileSize leaves room past the block steps, whose total is a
                // multiple of 128 and can exceed fileSize by up to 127: a 300-byte file gives a
                // maximum of 800, and three steps bring the bar to 384.
                this.progressBar_main.Maximum = this.fileSize + 500;
                this.label_state.Refresh();
                this.state_mode++;
                return;
            }

            if (this.state_mode == 2)
            {
                this.label_state.Text = "Updating...";
                this.progressBar_main.Maximum = this.fileSize + 500;
                this.label_state.Refresh();
                this.state_mode++;
                return;
            }

            if (this.state_mode == 3)
            {
                this.progressBar_main.PerformStep();
                this.progressBar_main.Refresh();
                return;
            }

            if (this.state_mode == 4)
            {
                this.label_state.Text = "Update completed.";
                this.progressBar_main.Value = 0;
                this.progressBar_main.Hide();
                this.progressBar_main.Refresh();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether by success, failure, cancellation or
        /// exception, and returns every control to its idle state.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reset so the next run's reports start again at the file-loading stage.
            this.state_mode = 0;
            this.progressBar_main.Value = 0;
            this.progressBar_main.Hide();
            this.button_update.Enabled = true;
            this.button_select.Enabled = true;
            this.cbxComPort.Enabled = true;
            this.button_close.Text = "Close";
            this.label_state.Text = "";

            // An exception in the worker, such as a file that cannot be opened or a port that
            // is gone, ends the run here; show it.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clicking the list also refills it and selects the first port, apart from the DropDown
        /// refresh.
        /// </summary>
        private void cbxComPort_Click(object sender, EventArgs e)
        {
            Set_EnablePort();
        }

        private void textBox1_DragDrop(object sender, DragEventArgs e)
        {
            // A drop of several files keeps only the first; like the dialog path, it goes through
            // Set_VerRev, which clears the box if the file is rejected.
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (s.Length <= 0)
                return;
            TextBox t = sender as TextBox;
            if (t == null) return;
            this.filename = s[0];
            t.Text = s[0];
            this.Set_VerRev();
        }

        private void textBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; other data leaves the effect at None, so the
            // drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every key as handled discards typed characters, so the path can only come
            // from the dialog or a drop.
            e.Handled = true;
        }

        /// <summary>
        /// Reads the whole file, checks the product tag at a fixed offset, then shows version,
        /// revision and checksum. Files shorter than 500343 bytes throw on indexing and end in the
        /// catch below.
        /// </summary>
        private void Set_VerRev()
        {
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(this.filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                this.fileSize = (int)fs.Length;

                byte[] bytes = new byte[this.fileSize];
                int len = this.fileSize;
                int len_read;
                int total = 0;

                // Read may return fewer bytes than asked, so this loops until the whole file is in
                // memory.
                while (len > 0)
                {
                    len_read = fs.Read(bytes, total, System.Math.Min(128, len));
                    total += len_read;
                    len -= len_read;
                }
                fs.Dispose();

                byte[] bytes_f = new byte[12];
                string str_f = "";

                bytes_f[0] = bytes[500331];
                bytes_f[1] = bytes[500332];
                bytes_f[2] = bytes[500333];
                bytes_f[3] = bytes[500334];
                bytes_f[4] = bytes[500335];
                bytes_f[5] = bytes[500336];
                bytes_f[6] = bytes[500337];
                bytes_f[7] = bytes[500338];
                bytes_f[8] = bytes[500339];
                bytes_f[9] = bytes[500340];
                bytes_f[10] = bytes[500341];
                bytes_f[11] = bytes[500342];
                // The twelve bytes are decoded as Shift JIS and must equal the product name
                // exactly; anything else hides the version fields and clears the path.
                str_f = System.Text.Encoding.GetEncoding("shift_jis").GetString(bytes_f);
                if (str_f != "GARDANO-IRDU")
                {
                    this.textBox_ver.Hide();
                    this.textBox_rev.Hide();
                    this.textBox_cs.Hide();
                    this.label_ver.Hide();
                    this.label_rev.Hide();
                    this.label_cs.Hide();
                    MessageBox.Show("The selected file is not an GARDANO-IRDU firmware update file.");
                    this.textBox1.ResetText();
                    return;
                }

                this.textBox_ver.Show();
                this.textBox_rev.Show();
                this.textBox_cs.Show();
                this.label_ver.Show();
                this.label_rev.Show();
                this.label_cs.Show();

                byte[] bytes_v = new byte[2];
                bytes_v[0] = bytes[500243];
                bytes_v[1] = bytes[500244];
                // Version and revision are two-byte fields, decoded the same way and shown as
                // text.
                this.textBox_ver.Text = System.Text.Encoding.GetEncoding("shift_jis").GetString(bytes_v);

                byte[] bytes_r = new byte[2];
                bytes_r[0] = bytes[500249];
                bytes_r[1] = bytes[500250];
                this.textBox_rev.Text = System.Text.Encoding.GetEncoding("shift_jis").GetString(bytes_r);

                // Checksum of the whole file: the sum of all bytes as unsigned values, taken
                // modulo 65535 and shown as four hex digits. Bytes summing to 65537 show 0x0002; a
                // sum of exactly 65535 shows 0x0000.
                long CS_tmp = 0;
                for (int i = 0; i < bytes.Length; i++)
                    CS_tmp += bytes[i];
                CS_tmp = CS_tmp % 65535;
                this.textBox_cs.Text = "0x" + CS_tmp.ToString("X4");

            }
            catch
            {
                // Any read, offset or decode failure lands here; the version fields are hidden and
                // the path is cleared, as on a tag mismatch.
                this.textBox_ver.Hide();
                this.textBox_rev.Hide();
                this.textBox_cs.Hide();
                this.label_ver.Hide();
                this.label_rev.Hide();
                this.label_cs.Hide();
                MessageBox.Show("The selected file is incorrect");
                this.textBox1.ResetText();
            }
        }

    }
}
