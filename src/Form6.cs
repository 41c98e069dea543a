using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace J1939TestApp
{
	public class Form6 : System.Windows.Forms.Form
	{
		#region Declarations
		public bool MultiParam;						//Propertry that will tell the form wether it has Multiple parameters or not
		public ushort ParamsNum;					//How many parameters the form will show
        public ushort[,] paramsBitsLen;				//The length of each parameter in this form
        public string wPID;							//Property that will have the PID for this form
		public bool timerEnabled;					//Timer to resend request enabled
		public string  timerValue;					//Timer to resend request interval
        public List<String> parameters = new List<String>();		//repository for parameteres
		public List<String> values = new List<string>();			//repository for the values each parameter can take
        private System.ComponentModel.IContainer components;
		#endregion

		#region Initialization
		public Form6()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Vars Declaration
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.Label lblParam;
		private System.Windows.Forms.Label []lblValue;
		private System.Collections.Generic.List<string>[] lblValuesArray;
		private System.Windows.Forms.ToolTip toolTip1;
		private int maxLeft;						//max value for the X field where form can put workks
		private int maxTop;							//max value for the Y field where form can put workks
		private string wSrcAddr;					//here's where we will store our response source address from the MID
		private List<string> ValueStrings;			//this holds the values for the param. we can choose from.
		#endregion

		#region Form fuctions

		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 169);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(356, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// Form6
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(356, 191);
			this.Controls.Add(this.statusStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form6";
			this.Text = "Form6";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form6_FormClosed);
			this.Load += new System.EventHandler(this.Form6_Load);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

        #region Form Logic

		private void Form6_Load(object sender, EventArgs e)
		{
			int User_Param;
			int Literal_Param;
			
			Point wLoc = new Point( 10, 10 );
            ushort Num_of_Params = 0;
			string tempString;

			//calculate the total number of params in all custom params (the number of params in the form).
			for( User_Param = 0; User_Param < ParamsNum; User_Param++) 
			{
				// Column 0 holds the number of fields and column 1 the bit width each of those
				// fields shares. The total sizes the widget arrays.
				Num_of_Params += paramsBitsLen[User_Param, 0];
			}

			//instantiate the arrays that are set by the of param widgets.
			lblValue = new Label[Num_of_Params];
			lblValuesArray = new List<string>[Num_of_Params];

			//initial the arrays
			for (User_Param = 0; User_Param < Num_of_Params; User_Param++)
			{
				lblValuesArray[User_Param] = new List<string>();
			}

			ushort Param_Index = 0;
			for (User_Param = 0; User_Param < ParamsNum; User_Param++) 
			{
				//load in the current User Params widgets
				List<string> wParametersParts = new List<string>();
				glVars.SeparateElements(wParametersParts, ";", parameters[User_Param]);

				ValueStrings = new List<string>();
				glVars.SeparateElements(ValueStrings, ";", values[User_Param]);
				
				if ( paramsBitsLen[User_Param,0] != wParametersParts.Count )  //wParametersParts is the number of literal parameters in the custom parameter form definition, it should be the same as the number of widgets (defined by the first column of the paramBitsLen array).
				{
					MessageBox.Show("Unexpected Number of parameters. The form will be closed.", "Error");
					// Closing from Load happens before timer1 is started, and the return stops
					// work on the partly built arrays.
					this.Close();
					return;
				}

				//now load the widgets for the current User Parameter
				for (Literal_Param = 0; Literal_Param < paramsBitsLen[User_Param,0]; Literal_Param++) 
				{
					lblValuesArray[Param_Index] = ValueStrings;

					tempString =  wParametersParts[Literal_Param];
					// Reserved fields get no label, so their lblValue entry stays null. Every
					// later loop skips null entries but still counts them.
					if ( tempString != "Reserved" && tempString != "reserved" )
					{
						lblParam = new Label();
						lblValue[Param_Index] = new Label();

						lblParam.AutoSize = true;
						lblValue[Param_Index].AutoSize = true;

						lblParam.Font = new Font( lblParam.Font.FontFamily, 14.00F );
						lblValue[Param_Index].Font = new Font( lblValue[Param_Index].Font.FontFamily, 14.00F );
                        // position the parameter to go on the left
						lblParam.Location = wLoc;
						lblParam.Text = wParametersParts[Literal_Param] + ":";
						this.Controls.Add( lblParam );

                        // and position the value to go to the right.
						lblValue[Param_Index].Location = new Point(lblParam.Location.X + lblParam.Width + 20, lblParam.Location.Y);
						lblValue[Param_Index].Text = "NA";
						this.Controls.Add( lblValue[Param_Index] );

						//compare the value points to determine where you can position the next value in the widget array.
						maxLeft = ( lblValue[Param_Index].Location.X + lblValue[Param_Index].Width > maxLeft ) ? lblValue[Param_Index].Location.X + lblValue[Param_Index].Width : maxLeft;
						maxTop = ( lblValue[Param_Index].Location.Y + lblValue[Param_Index].Height > maxTop ) ? lblValue[Param_Index].Location.Y + lblValue[Param_Index].Height : maxTop;

						//this puts the next parameter text widget down 10 from the lower edge of the previous one
						wLoc.Y += lblParam.Height + 10;
					}

					Param_Index++;
				}
			}

			//now fix the window size
			this.Width = maxLeft + 20;
			// The added height leaves room below the last value for the status strip.
			this.Height = maxTop + 60;

			//set up the tool tip to show the current header text for this form
			toolTip1.SetToolTip(this,this.Text);

			timer1.Enabled = true;	//start the timer that will compare the response msg with the q

			if ( timerEnabled )		//the request will be resent periodically
			{
				try
				{
					// The interval must parse as a 16-bit value. Text that does not parse, or a
					// value below 1, lands in the catch. timer1 is already running, so only the
					// resend stops.
					timer2.Interval = Convert.ToInt16(timerValue);
				}
				catch (Exception)
				{
					MessageBox.Show("Invalid Interval for the Request Timer","Error");
					return;
				}
				timer2.Enabled = true;
			}

		}

		/// <summary>
		/// Removing the PID entry from the shared table ends collection of replies for this form.
		/// </summary>
		private void Form6_FormClosed(object sender, FormClosedEventArgs e)
		{
			//stop tracking the items for this PID
			glVars.wItemsTable.Remove(wPID);
		}

		//check for resend requirement
		private void timer2_Tick(object sender, EventArgs e)
		{
			short rc;
			short msgLen;
			byte [] pCmd = new byte[6];			

			pCmd[0] = 8;
			pCmd[1] = glVars.MID;
			ushort PID;

			try
			{
				PID = Convert.ToUInt16(wPID);
			}
			catch (Exception)
			{
				toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
				toolStripStatusLabel1.Text = "Error";
				timer2.Enabled = false;
				return;

			}
            //These lines generate the actual message request.
            if (PID > 255)
            {
                //a page 2 PID
                pCmd[2] = 255;		
                pCmd[3] = 0;
                // The cast keeps only the low byte. For example wPID "300" sends 8, MID, 255, 0,
                // 44 with length 5.
                pCmd[4] = (byte)PID;
                // msgLen counts the bytes actually sent, so the sixth element of pCmd is never
                // transmitted.
                msgLen = 5;
            }
            else
            {
                //a page 1 PID
                pCmd[2] = 0;		
                pCmd[3] = (byte)PID;
                msgLen = 4;
            }

			// Sending is skipped and resending stopped while nClientID is 0.
			if (frmMain.nClientID == 0) //we really shouldn't be here, turn off this form
			{
				timer2.Enabled = false;			
                return;
            }

			rc = RP1210.RP1210_SendMessage(frmMain.nClientID, pCmd, msgLen, 0, 1);

            //handle timeout errors. 
			if (rc != 0)
			{
				byte[] szErrorMessage = new byte[80];
				// The timer stops only when the error text can be fetched. Otherwise the request
				// keeps being resent. The 80-byte buffer is decoded whole, trailing zero bytes
				// included.
				if (RP1210.RP1210_GetErrorMsg(rc, out szErrorMessage[0]) == 0)
				{
					string strTemp = "Error #: " + rc.ToString() + ". " + System.Text.Encoding.ASCII.GetString(szErrorMessage);
					toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
					toolStripStatusLabel1.Text = strTemp;
					timer2.Enabled = false;
				}
			}
		}

		//this timer is working on refreshing the form data if new data is available.
		private void timer1_Tick(object sender, EventArgs e)
		{
			int User_Param;
			int Literal_Param;

			// On a reset every visible value shows NA. wSrcAddr is kept, so the same source is
			// used again once replies return.
			if ( glVars.resetGauges )	//we looped without getting the message we wanted, lets report that its no longer avaiable
			{
				int Label_Index = 0;
				for( User_Param = 0; User_Param < ParamsNum; User_Param++) 
				{
					for ( Literal_Param = 0; Literal_Param < paramsBitsLen[User_Param,0] ; Literal_Param++ )
					{
						if ( lblValue[Label_Index] != null )
						{
							lblValue[Label_Index].Text = "NA";
						}
						Label_Index++;
					}
				}
				toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
				toolStripStatusLabel1.Text = "No Response from vehicle";
			}
			else
			{
				Hashtable wMyItems;

				// Only the lookup in the shared table is done under the lock.
				lock (glVars.wItemsSynch)	//use a lock on those items
				{
					// look up the items received for the PID in wPID
					wMyItems = (Hashtable)glVars.wItemsTable[wPID];
				}

				if (wMyItems.Count > 0)
				{
					//take the first source address that responded
					if ( wSrcAddr == null )
					{
						foreach (System.Collections.DictionaryEntry de in wMyItems) 
						{
							wSrcAddr = de.Key.ToString();
							break;
						}
					}

					//we got a response
					string wItem = (string)wMyItems[wSrcAddr];
					toolStripStatusLabel1.ForeColor = System.Drawing.Color.Blue;
					toolStripStatusLabel1.Text = "Response from MID: " + wSrcAddr + " (" + glVars.GetDevice(wSrcAddr) + ")";

					//now we break up the response into string array items on the spaces that are set in the response.
					List<byte> wNumbers = new List<byte>();
					int index = 0;
					uint wResult = 0;
					
					// The reply is decimal byte values separated by single spaces. For example "12
					// 0 255" gives [12, 0, 255], and each token must fit in a byte.
					for ( int gNumber = 0; gNumber < wItem.Length; gNumber++ )
					{
						if ( wItem.Substring(gNumber, 1) == " " )
						{
							wNumbers.Add(Convert.ToByte( wItem.Substring(index, gNumber-index)));
							index = gNumber + 1;
						}
					}

					//add the last item
					wNumbers.Add(Convert.ToByte(wItem.Substring(index, wItem.Length-index) ) );

					//here we get the string of bytes and make it into a proper int so we can use it the math common to all combination of bits for this rev of the form.
					for( Literal_Param = 0; Literal_Param < wNumbers.Count; Literal_Param++)
					{
						// Builds one number from the reply bytes, first byte most significant. For
						// example "1 2 3" gives 1*65536 + 2*256 + 3 = 66051.
						wResult += (uint)(wNumbers[Literal_Param] * Math.Pow(256, wNumbers.Count - (Literal_Param + 1)));
					}

					ushort bitPosition = 0;
					ushort mask;
                    ushort Param_Num = 0; // counter for index into widget arrays for current widget

                    // iterate through all the User_Param (form) parameters
					for ( User_Param = 0; User_Param < ParamsNum; User_Param++)	
					{
						byte[] value = new byte[paramsBitsLen[User_Param,0]];
                        // now iterate through the Literal_Param list for the User (form) Param
						for( Literal_Param = 0; Literal_Param < paramsBitsLen[User_Param,0]; Literal_Param++)
						{
                            // build the bit mask
						    mask = (ushort)(Math.Pow(2, paramsBitsLen[User_Param,1])-1);
						    // Each field is paramsBitsLen[User_Param,1] bits wide, placed from the
						    // least significant bit upward in declared order. For example, a 2-bit
						    // field at bitPosition 4 gives mask 3 << 4 = 0x30. The mask is a
						    // ushort, so only bits 0 to 15 of wResult can be selected.
						    mask = (ushort)(mask << bitPosition);

                            // if there is a widget defined for this parameter (not reserved)
                            if (lblValue[Param_Num] != null)
                            {
                                // use the mask to isolate the bits for this parameter
							    value[Literal_Param] = (byte)((wResult & mask) >> bitPosition);

                                // use the bits value extracted for this parameter as index into the
                                // values of the current User (form) Param. The list needs at least
                                // 2^bitLength entries or the lookup throws.
                                lblValue[Param_Num].Text = lblValuesArray[Param_Num][value[Literal_Param]];
							
                                // determine the final location and size of the param value widget
							    maxLeft = ( lblValue[Param_Num].Location.X + lblValue[Param_Num].Width > maxLeft ) ? lblValue[Param_Num].Location.X + lblValue[Param_Num].Width : maxLeft;
							    maxTop = ( lblValue[Param_Num].Location.Y + lblValue[Param_Num].Height > maxTop ) ? lblValue[Param_Num].Location.Y + lblValue[Param_Num].Height : maxTop;
                            }

                            // determine the starting bit location for the next parameter in the User (form)
							bitPosition += paramsBitsLen[User_Param,1];
							// Reserved fields have no label but still advance bitPosition and
							// Param_Num, which keeps later fields aligned with their bits and
							// widgets.
							Param_Num++;
						}
					}

					//Fix the form size
					this.Width = maxLeft + 20;
					this.Height = maxTop + 60;
				}
				else
				{
					//No response yet, lets wait until the timeout is reached and reportn "no response" if still nothing
					toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
					toolStripStatusLabel1.Text = "No Response from vehicle";
				}
			}
				
		}
        #endregion
    }
}
