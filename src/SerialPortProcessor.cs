using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;

namespace PELVIRIX
{
    /// <summary>
    /// Wraps one serial port. The receive flags are static, so every instance shares them and they
    /// carry over between update runs.
    /// </summary>
    internal class SerialPortProcessor
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }

        System.IO.Ports.SerialPort myPort = null;
        System.Threading.Thread receiveThread = null;

        public const int SOH = 0x01;
        public const int EOT = 0x04;
        public const int ACK = 0x06;
        public const int NAK = 0x15;
        public const int EM = 0x19;
        /// <summary>
        /// ReceiveData sets each flag and the matching Check method takes and clears it in one step,
        /// so each reception is reported once.
        /// </summary>
        static int recv_ack = 0;
        static int recv_nak = 0;
        static int recv_em = 0;
        static int recv_success = 0;
        static int ack_count = 0;
        static int nak_count = 0;
        // The end of the last text chunk, so that a word split across two reads is still found.
        static string recv_text = "";

        public SerialPortProcessor()
        {
        }

        public bool CheckRecvAck()
        {
            if (Interlocked.Exchange(ref recv_ack, 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CheckRecvNak()
        {
            if (Interlocked.Exchange(ref recv_nak, 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CheckRecvSuccess()
        {
            if (Interlocked.Exchange(ref recv_success, 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CheckRecvEm()
        {
            if (Interlocked.Exchange(ref recv_em, 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Start()
        {
            this.myPort = new System.IO.Ports.SerialPort(this.PortName, this.BaudRate, this.Parity, this.DataBits, this.StopBits);
            myPort.Open();
            // The receive thread runs ReceiveData once, and that returns after the first non-empty
            // read, when an ACK or NAK is already set, or when the port closes.
            receiveThread = new Thread(new ParameterizedThreadStart(ReceiveWork));
            receiveThread.Start(this);
        }

        public static void ReceiveWork(object target)
        {
            var p = target as SerialPortProcessor;
            p.ReceiveData();
        }

        /*--------------------------------*/
        // Send data.
        /*--------------------------------*/
        public void WriteData(byte[] buffer)
        {
            myPort.Write(buffer, 0, buffer.Length);
        }

        public void SendEsc()
        {
            byte[] buffer = new byte[1];
            // ESC starts the transfer; the form then waits for NAK.
            buffer[0] = 0x1b;
            myPort.Write(buffer, 0, buffer.Length);
        }

        public void SendEot()
        {
            byte[] buffer = new byte[1];
            buffer[0] = EOT;
            myPort.Write(buffer, 0, buffer.Length);
        }


        // event handler.
        public delegate void DataReceivedHandler(byte[] data);
        public event DataReceivedHandler DataReceived;

        /// <summary>
        /// Called from the receive thread and from the wait loops. It polls until bytes arrive, an
        /// ACK or NAK that the wait loops look for is already set, or the port closes. Only the
        /// first byte is checked for ACK, NAK or EM; any other chunk is searched for "SUCCESS",
        /// together with the end of the chunk before it.
        /// </summary>
        public void ReceiveData()
        {
            if (this.myPort == null)
                return;

            do
            {
                try
                {
                    int count;
                    byte[] recv_buff;
                    // The receive thread and a wait loop count and read one at a time, so neither
                    // waits in Read for bytes that the other has taken.
                    lock (this.myPort)
                    {
                        count = myPort.BytesToRead;
                        recv_buff = new byte[count];
                        int len = 0;
                        while (len < count)
                        {
                            int l = myPort.Read(recv_buff, len, count - len);
                            len = len + l;
                        }
                    }

                    if (count > 0)
                    {
                        if (recv_buff[0] == ACK)
                        {
                            recv_ack = 1;
                            ack_count++;
                            break;
                        }
                        if (recv_buff[0] == NAK)
                        {
                            recv_nak = 1;
                            nak_count++;
                            break;
                        }
                        if (recv_buff[0] == EM)
                        {
                            recv_em = 1;
                            nak_count++;
                            break;
                        }

                        string str = recv_text + System.Text.Encoding.ASCII.GetString(recv_buff);
                        int index = str.IndexOf("SUCCESS");
                        recv_text = str.Substring(System.Math.Max(0, str.Length - 6));
                        if (index != -1)
                        {
                            recv_success = 1;
                            recv_text = "";
                        }

                        break;
                    }
                }
                catch (System.InvalidOperationException)
                {
                }
                catch (System.IO.IOException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                    MessageBox.Show("Check the COM port connection." + System.Environment.NewLine
                        + "Please press the Cancel button and stop processing.");
                    this.myPort.Close();
                }
            } while ((myPort.IsOpen) && recv_ack == 0 && recv_nak == 0);
        }


        public void Close()
        {
            if (this.receiveThread != null && this.myPort != null)
            {
                // Closing first lets the ReceiveData loop see IsOpen as false and end, so the Join
                // can complete.
                this.myPort.Close();
                this.receiveThread.Join();
            }
        }
    }
}
