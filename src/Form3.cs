/*
 * Shows one numeric vehicle parameter on a round dial gauge and keeps it updated. The caller must
 * set the public fields before the form loads, because Form3_Load reads dataRange and units to
 * size the dial. Form3_Load parses the range text, rescales large dials by 1000 or 1000000, picks
 * a major step from the span and widens the limits to multiples of that step. timer1 then polls
 * glVars.wItemsTable[wPID] under glVars.wItemsSynch, turns the byte string from one source address
 * into an integer, applies resolution, offset and the rescale factor, and moves the needle and
 * readout. When timerEnabled is set, timer2 sends a request frame for wPID through RP1210 on
 * frmMain.nClientID until an error stops it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace J1939TestApp
{
    public partial class Form3 : Form
    {
        public bool MultiParam = false;
        public ushort ParamsNum = 0;
        public ushort BitsLen;
        public ushort[] mpBitsLen;
        /// <summary>
        /// Range text that Form3_Load reads as the minimum, one separator character, "to", one more
        /// character, then the maximum, such as "0 to 8031.875". Both numbers are parsed with
        /// Convert.ToDecimal, so the text after "to " must hold nothing but the number.
        /// </summary>
        public string dataRange;
        public string resolution;
        /// <summary>
        /// Decimal text added after resolution is applied; like the raw value, it is scaled by
        /// multiplier so it lands on the dial's divided scale.
        /// </summary>
        public string offset;
        public string units;
        /// <summary>
        /// Key into glVars.wItemsTable for this form's data. In timer2_Tick it is also the
        /// parameter number sent, so it must parse as a UInt16 for requests to run.
        /// </summary>
        public string wPID;
        /// <summary>
        /// Source address key chosen on the first tick that has data and kept afterwards, so the
        /// gauge stays on one sender even if others appear.
        /// </summary>
        private string wSrcAddr = null;
        /// <summary>
        /// When true, Form3_Load starts timer2 with timerValue as its interval in milliseconds;
        /// timerValue must parse as a positive Int16, so 1 to 32767.
        /// </summary>
        public bool timerEnabled;
        public string timerValue;
        /// <summary>
        /// Factor from real units to dial units: 1, .001 or .000001, as chosen in Form3_Load.
        /// timer1_Tick multiplies by it for the needle and divides it out for the readout.
        /// </summary>
        private double multiplier = 1;
        
        public Form3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sizes the dial from dataRange. The loop scans for the first "to", splits the text around
        /// it, and breaks out after scaling and snapping, so any later "to" is ignored.
        /// </summary>
        private void Form3_Load(object sender, EventArgs e)
        {
            uint ScaleSpan=0;

            for (int x = 0; x < dataRange.Length; x++)
            {
                if(dataRange.Substring(x,2) == "to")
                {
                    // Math.Round on a decimal rounds half to even, so both limits start as whole
                    // numbers, such as 8031.875 becoming 8032; fractions appear only after the
                    // division below.
                    aGauge1.MinValue = (float)Math.Round(Convert.ToDecimal(dataRange.Substring(0,x-1)));
                    // The maximum starts three characters after the "t", skipping "to" and one
                    // separator.
                    aGauge1.MaxValue = (float)Math.Round(Convert.ToDecimal(dataRange.Substring(x + 3, dataRange.Length - (x+3) )));

                    label1.Text = units;

                    // Dials whose maximum passes 10000000 are shown in millions and those past
                    // 10000 in thousands, with label1 naming the factor; both limits are divided
                    // so the span keeps its shape.
                    if (aGauge1.MaxValue > 10000000)
                    {
                        aGauge1.MinValue /= 1000000;
                        aGauge1.MaxValue /= 1000000;
                        label1.Text = "x1000000 " + units;
                        multiplier = .000001;
                    }
                    else if (aGauge1.MaxValue > 10000)
                    {
                        // With "0 to 64255" the maximum becomes 64.255, label1 reads "x1000 " plus
                        // the units, and multiplier becomes .001.
                        aGauge1.MinValue /= 1000;
                        aGauge1.MaxValue /= 1000;
                        label1.Text = "x1000 " + units;
                        multiplier = .001;
                    }
                    

                    // Casting to uint truncates the span, so 64.255 gives 64, and the ladder below
                    // picks the first bucket that holds it.
                    ScaleSpan = (uint)(aGauge1.MaxValue - aGauge1.MinValue);

                    // Truncated spans of 0 or 1 get a 0.1 step and spans of 2 or 3 a 0.2 step.
                    // Both keep their limits unsnapped and leave the loop at once, as the break at
                    // the end would.
                    if (ScaleSpan <= 1)
                    {
                        aGauge1.ScaleLinesMajorStepValue = 0.1F;
                        break;
                    }

                    else if (ScaleSpan <= 3)
                    {
                        aGauge1.ScaleLinesMajorStepValue = .2F;
                        break;
                    }
                    else if (ScaleSpan <= 5)
                    {
                        // Spans of 4 or 5 take a 0.5 step with the limits left as parsed and
                        // scaled, then reach the break at the end of the chain.
                        aGauge1.ScaleLinesMajorStepValue = .5F;
                    }
                    else if (ScaleSpan <= 15)
                    {
                        // From here on, each bucket sets a step, makes both limits whole numbers
                        // and then widens any limit that is not a multiple of the step. With step
                        // 1, whole limits are already multiples, so the two checks below change
                        // nothing.
                        aGauge1.ScaleLinesMajorStepValue = 1;
                        // Floor on the minimum and Ceiling on the maximum only widen the dial, so
                        // a scaled range of 0.4 to 9.6 becomes 0 to 10.
                        aGauge1.MinValue = (float)Math.Floor(aGauge1.MinValue);
                        aGauge1.MaxValue = (float)Math.Ceiling(aGauge1.MaxValue);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            // A bound that is not a multiple of the step moves to a multiple below a
                            // min or above a positive max. With step 1000 a max of 8032 becomes
                            // (8 + 1) * 1000 = 9000. With step 2 a min of 3 becomes 2 and a min of
                            // -3 becomes (-1 - 1) * 2 = -4, as int division truncates toward zero.
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 30)
                    {
                        // Spans of 16 to 30 use step 2, so an odd whole limit moves out to the
                        // next even number.
                        aGauge1.ScaleLinesMajorStepValue = 2;

                        aGauge1.MinValue = (float)Math.Floor(aGauge1.MinValue);
                        aGauge1.MaxValue = (float)Math.Ceiling(aGauge1.MaxValue);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 75)
                    {
                        // Spans of 31 to 75 use step 5. The "0 to 64255" case lands here, and
                        // Ceiling lifts its maximum of 64.255 to 65, which is already a multiple.
                        aGauge1.ScaleLinesMajorStepValue = 5;

                        aGauge1.MinValue = (float)Math.Floor(aGauge1.MinValue);
                        aGauge1.MaxValue = (float)Math.Ceiling(aGauge1.MaxValue);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        // A positive maximum that is not a multiple rises to the next one: with
                        // step 5, a maximum of 63 becomes (12 + 1) * 5 = 65.
                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 150)
                    {
                        // Spans of 76 to 150 use step 10.
                        aGauge1.ScaleLinesMajorStepValue = 10;
                        aGauge1.MinValue = (float)Math.Floor(aGauge1.MinValue);
                        aGauge1.MaxValue = (float)Math.Ceiling(aGauge1.MaxValue);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 300)
                    {
                        // From this bucket up, the limits are rounded to the nearest whole number,
                        // not floored and ceiled, before snapping to the step.
                        aGauge1.ScaleLinesMajorStepValue = 25; 

                        // Math.Round(double, 0) rounds half to even, so 250.5 gives 250.
                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        // With step 25, a rounded maximum of 263 becomes (10 + 1) * 25 = 275.
                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 750)
                    {
                        // Spans of 301 to 750 use step 50.
                        aGauge1.ScaleLinesMajorStepValue = 50;

                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 1500)
                    {
                        // Spans of 751 to 1500 use step 100.
                        aGauge1.ScaleLinesMajorStepValue = 100;

                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 3000)
                    {
                        // Spans of 1501 to 3000 use step 250.
                        aGauge1.ScaleLinesMajorStepValue = 250;

                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 7500)
                    {
                        // Spans of 3001 to 7500 use step 500.
                        aGauge1.ScaleLinesMajorStepValue = 500;
                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else if (ScaleSpan <= 15000)
                    {
                        // Spans of 7501 to 15000 use step 1000; "0 to 8031.875" lands here with a
                        // rounded span of 8032.
                        aGauge1.ScaleLinesMajorStepValue = 1000;
                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }
                    else
                    {
                        // Any larger truncated span uses step 2500, such as -10000 to 10000 with a
                        // span of 20000, whose limits are already multiples.
                        aGauge1.ScaleLinesMajorStepValue = 2500;

                        aGauge1.MinValue = (float)Math.Round(aGauge1.MinValue, 0);
                        aGauge1.MaxValue = (float)Math.Round(aGauge1.MaxValue, 0);

                        if (aGauge1.MinValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MinValue > 0)
                                aGauge1.MinValue = ((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MinValue = (((int)aGauge1.MinValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }

                        if (aGauge1.MaxValue % aGauge1.ScaleLinesMajorStepValue != 0)
                        {
                            if (aGauge1.MaxValue > 0)
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) + 1) * aGauge1.ScaleLinesMajorStepValue;
                            else
                                aGauge1.MaxValue = (((int)aGauge1.MaxValue / (int)aGauge1.ScaleLinesMajorStepValue) - 1) * aGauge1.ScaleLinesMajorStepValue;
                        }
                    }

                    // Leaves the scan once the first "to" has been handled.
                    break;
                }
            }
            
            // Roughly centres label1 under the gauge. With the designer's x of 12, width of 242
            // and a 35-pixel label, this gives (12 + 242 - 35 + 5) / 2 = 112.
            label1.Left = (aGauge1.Location.X + aGauge1.Width - label1.Width + 5)/2;
            
            // Cap_Idx selects which caption the following CapText or CapPosition write goes to.
            // Caption 0 is the numeric readout and caption 1 is the units text.
            aGauge1.Cap_Idx = 0;  
            aGauge1.CapText = "0";

            aGauge1.Cap_Idx = 1;
            aGauge1.CapText = units.ToUpper();

            // The coloured band is set after snapping, so it spans the whole final dial.
            aGauge1.RangeStartValue = aGauge1.MinValue;
            aGauge1.RangeEndValue = aGauge1.MaxValue;

            aGauge1.Range_Idx = 0;
            aGauge1.RangeColor = Color.LightSteelBlue;
            aGauge1.RangeEnabled = true;

            // The gauge's tooltip repeats the form's Text.
            toolTip1.SetToolTip(aGauge1, this.Text);

            // The designer sets no interval for timer1, so it polls at the Windows Forms Timer
            // default of 100 milliseconds.
            timer1.Enabled = true;
            

            // The status stays red until timer1 finds data for wPID.
            toolStripStatusLabel1.ForeColor = Color.Red;
            toolStripStatusLabel1.Text = "No Response from vehicle";

            if (timerEnabled)
            {
                try
                {
                    // Convert.ToInt16 throws for text outside -32768 to 32767, and the Interval
                    // setter throws for 0 or less, so both land in the catch. A null timerValue
                    // converts to 0 and fails there too.
                    timer2.Interval = Convert.ToInt16(timerValue);
                }
                catch (Exception)
                {
                    // timer2 stays disabled after this, while timer1 keeps updating the gauge from
                    // any data that arrives.
                    MessageBox.Show("Invalid Interval for the Request Timer", "Error");
                    return;
                }
                timer2.Enabled = true;
            }

        }

        /// <summary>
        /// Runs on the UI thread on every timer1 tick and either resets the gauge or redraws it
        /// from the latest text stored for wPID.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            
            // glVars.resetGauges is only read here, so the gauge is held at its minimum on every
            // tick while the flag is set.
            if (glVars.resetGauges)
            {
                aGauge1.Value = aGauge1.MinValue;

                // Caption 0 gets the minimum as text, and its position is read next while it is
                // still selected.
                aGauge1.Cap_Idx = 0;   
                
                aGauge1.CapText = aGauge1.MinValue.ToString();

                // The readout width is estimated at 7 pixels per character plus 2.
                int Cap1_Length = aGauge1.CapText.Length * 7 + 2;

                Point p = aGauge1.CapPosition;

                aGauge1.Cap_Idx = 1;
                // Caption 1 is placed at caption 0's x plus that width and a 3-pixel gap. Because
                // the offset is always taken from caption 0, it does not build up across ticks.
                // With a minimum of 0 and caption 0 at x 5, caption 1 lands at 5 + 7 + 2 + 3 = 17.
                aGauge1.CapPosition = new Point(p.X + Cap1_Length + 3, p.Y); 

                toolStripStatusLabel1.ForeColor = Color.Red;
                toolStripStatusLabel1.Text = "No Response from vehicle";

            }

            else
            {
                // The wPID entry is itself a Hashtable keyed by source address, and each of its
                // values holds that source's latest data as text.
                Hashtable wVars;
                lock (glVars.wItemsSynch)
                {
                    wVars = ((Hashtable)glVars.wItemsTable[wPID]);
                }
                // An empty entry means no source has answered yet, which the red status at the end
                // reports.
                if (wVars.Count > 0)
                {
                    // The first key the Hashtable enumeration yields becomes the fixed source;
                    // Hashtable order is not defined, so with several senders the choice cannot be
                    // foreseen.
                    if (wSrcAddr == null)
                    {
                        foreach (DictionaryEntry wItem in wVars)
                        {
                            wSrcAddr = wItem.Key.ToString();
                            break;
                        }
                    }
                    // The stored text is a list of decimal byte values separated by single spaces,
                    // least significant first, such as "32 78".
                    string str_Params = ((string)wVars[wSrcAddr]);

                    toolStripStatusLabel1.ForeColor = Color.Blue;
                    // glVars.GetDevice supplies the name shown after the source address, and the
                    // same text becomes the status strip's tooltip.
                    toolStripStatusLabel1.Text = "Response from MID: " + wSrcAddr + " (" + glVars.GetDevice(wSrcAddr) + ")";
                    toolTip1.SetToolTip(statusStrip1, toolStripStatusLabel1.Text);

                    List<byte> params_bytes = new List<byte>();
                    int str_P_pos = 0;

                    // Each space ends a token, which Convert.ToByte parses as a decimal value from
                    // 0 to 255; str_P_pos marks where the next token starts.
                    for (int i = 0; i < str_Params.Length; i++)
                    {
                        if (str_Params.Substring(i, 1) == " ")
                        {
                            params_bytes.Add(Convert.ToByte(str_Params.Substring(str_P_pos, i - str_P_pos)));
                            str_P_pos = i + 1;
                        }
                    }
                    // The last token has no trailing space, so it is added after the loop.
                    params_bytes.Add(Convert.ToByte(str_Params.Substring(str_P_pos, str_Params.Length - str_P_pos)));

                    UInt32 unparm = 0;
                    for (int i = 0; i < params_bytes.Count; i++)
                    {
                        // Byte i is weighted by 256 to the power i, so "32 78" gives 32 + 78 * 256
                        // = 20000.
                        unparm = unparm + (UInt32)(params_bytes[i] * Math.Pow(256, i));
                    }

                    // The raw value and the offset are both scaled by multiplier, so the needle
                    // moves on the same divided scale set in Form3_Load. With raw
                    // 20000, multiplier .001 and resolution 0.125, the needle sits at 2.5 on an
                    // "x1000" dial.
                    aGauge1.Value = (float)(multiplier * unparm * Convert.ToDouble(resolution) + multiplier * Convert.ToDouble(offset));

                    aGauge1.Cap_Idx = 0;

                    // Dividing out multiplier shows the value in real units, rounded to one
                    // decimal, so a needle at 2.5 on an "x1000" dial reads 2500.
                    aGauge1.CapText = Math.Round(aGauge1.Value/multiplier,1).ToString();

                    // Here the width is estimated at 6 pixels per character, so "2500" gives 4 * 6
                    // + 2 = 26, and caption 1 moves to caption 0's x plus 29.
                    int Cap1_Length = aGauge1.CapText.Length * 6 + 2;

                    Point p = aGauge1.CapPosition;

                    aGauge1.Cap_Idx = 1;
                    aGauge1.CapPosition = new Point(p.X + Cap1_Length + 3, p.Y); 

                }
                else
                {
                    // The entry exists but holds no source yet.
                    toolStripStatusLabel1.ForeColor = Color.Red;
                    toolStripStatusLabel1.Text = "No Response from vehicle";
                }
            }

        }

        /// <summary>
        /// Drops the wPID entry from the shared glVars.wItemsTable once the form closes.
        /// </summary>
        private void Form3_FormClosed(object sender, FormClosedEventArgs e)
        {
            glVars.wItemsTable.Remove(wPID);
        }

        /// <summary>
        /// Sends one request for the wPID parameter on each timer2 tick. It turns the timer off on
        /// a bad wPID, a zero client id, or a send error whose text can be read.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            short sPILen;
            // sPILen, which is 4 or 5, is passed as the message length, so the sixth byte of the
            // buffer is not part of the length.
            byte[] snd_buf = new byte[6]; 
            snd_buf[0] = 0x08;
            snd_buf[1] = glVars.MID;

            UInt16 parameter;

            try
            {
                // Text that is not a whole number from 0 to 65535 shows "Error" and stops the
                // requests.
                parameter = Convert.ToUInt16(wPID);
            }
            catch (Exception)
            {
                toolStripStatusLabel1.ForeColor = Color.Red;
                toolStripStatusLabel1.Text = "Error";
                timer2.Enabled = false;
                return;
            }

            // Numbers above 255 take the form 0xFF, 0x00, low byte; smaller ones take 0x00,
            // number. So 190 gives 00 BE with length 4, and 300 gives FF 00 2C with length 5, as
            // the cast keeps only the low byte, 44.
            if (parameter > 255)
            {
                snd_buf[2] = 0xFF;
                snd_buf[3] = 0x00;
                snd_buf[4] = (byte)parameter;
                sPILen = 5;
            }
            else
            {
                snd_buf[2] = 0x00;
                snd_buf[3] = (byte)parameter;
                sPILen = 4;
            }


            short ret_code;

            // A client id of 0 stops the requests without changing the status text.
            if(frmMain.nClientID!=0)
                ret_code = RP1210.RP1210_SendMessage(frmMain.nClientID, snd_buf, sPILen, 0, 1);
            else
            {
                timer2.Enabled = false;
                return;
            }

            if (ret_code != 0)
            {
                byte[] sErrMsg = new byte[80];

                // The first array element is passed by reference as the start of the 80-byte text
                // buffer. When this call itself fails, nothing is shown and timer2 keeps running.
                if (RP1210.RP1210_GetErrorMsg(ret_code, out sErrMsg[0]) == 0)
                {
                    // The whole 80-byte buffer is decoded as ASCII and appended after the error
                    // number.
                    string Error = "Error #: " + ret_code.ToString() + ". " + Encoding.ASCII.GetString(sErrMsg);

                    toolStripStatusLabel1.ForeColor = Color.Red;
                    toolStripStatusLabel1.Text = Error;
                    // Only Form3_Load enables timer2 in this class, so after this the requests
                    // restart only when the form is loaded again.
                    timer2.Enabled = false;
                    return;
                }
            }

        }
    }
}
