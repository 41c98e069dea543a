using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace J1939TestApp
{
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// The RP1210 client ID of the J1708 connection; 0 means not connected.
        /// </summary>
        public static short nClientID = 0;

        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnWatchable;
        private Thread readThread;
        private volatile bool reading;

        public frmMain()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnWatchable = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(320, 40);
            this.lblStatus.TabIndex = 0;
            // 
            // btnWatchable
            // 
            this.btnWatchable.Location = new System.Drawing.Point(12, 60);
            this.btnWatchable.Name = "btnWatchable";
            this.btnWatchable.Size = new System.Drawing.Size(120, 23);
            this.btnWatchable.TabIndex = 1;
            this.btnWatchable.Text = "Watchable Items";
            this.btnWatchable.UseVisualStyleBackColor = true;
            this.btnWatchable.Click += new System.EventHandler(this.btnWatchable_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 95);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnWatchable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "J1587 Watch";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.ResumeLayout(false);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            short rc = RP1210.RP1210_ClientConnect(this.Handle, 1, "J1708", 0, 0, 0);
            if (rc >= 128)
            {
                byte[] sErrMsg = new byte[80];
                RP1210.RP1210_GetErrorMsg(rc, out sErrMsg[0]);
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = "Error #: " + rc.ToString() + ". " + Encoding.ASCII.GetString(sErrMsg).TrimEnd('\0');
                return;
            }
            nClientID = rc;
            lblStatus.Text = "Connected to J1708, client ID " + rc.ToString();
            reading = true;
            readThread = new Thread(ReadBus);
            readThread.IsBackground = true;
            readThread.Start();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (nClientID == 0)
                return;
            reading = false;
            readThread.Join();
            RP1210.RP1210_ClientDisconnect(nClientID);
            nClientID = 0;
        }

        private void btnWatchable_Click(object sender, EventArgs e)
        {
            new Form4().Show();
        }

        /// <summary>
        /// Polls the adapter for J1708 messages until the window closes. resetGauges is set after
        /// three seconds without a message and cleared by the next one.
        /// </summary>
        private void ReadBus()
        {
            byte[] msg = new byte[256];
            DateTime lastMessage = DateTime.Now;
            while (reading)
            {
                short len = RP1210.RP1210_ReadMessage(nClientID, msg, (short)msg.Length, 0);
                if (len > 4)
                {
                    lastMessage = DateTime.Now;
                    glVars.resetGauges = false;
                    StoreParameters(msg, len);
                }
                else
                {
                    if ((DateTime.Now - lastMessage).TotalSeconds > 3)
                        glVars.resetGauges = true;
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// Splits a J1587 message (after the 4 timestamp bytes: MID, then PIDs with their data)
        /// and stores the data of each watched PID under its MID in glVars.wItemsTable.
        /// </summary>
        private static void StoreParameters(byte[] msg, int len)
        {
            string mid = msg[4].ToString();
            int i = 5;
            while (i < len && msg[i] != 254)
            {
                int pid = msg[i++];
                if (pid == 255 && i < len)
                    pid = 256 + msg[i++];
                // PIDs 0-127 carry one byte, 128-191 two, 192-253 a count byte and that many.
                int code = pid % 256;
                int count = code < 128 ? 1 : code < 192 ? 2 : (i < len ? msg[i++] : 0);
                if (i + count > len)
                    break;
                lock (glVars.wItemsSynch)
                {
                    Hashtable wItem = (Hashtable)glVars.wItemsTable[pid.ToString()];
                    if (wItem != null)
                        wItem[mid] = string.Join(" ", msg.Skip(i).Take(count));
                }
                i += count;
            }
        }
    }
}
