/*
 * Lists the watchable parameters from glVars.J1587base in a two-column grid (PID and name) and
 * opens a watch window for the selected row when Watch is clicked or a row is double-clicked. The
 * load handler fills the grid from the table's entries. The click handler looks the selected PID
 * up in the same table, registers it in glVars.wItemsTable, and parses the bit-layout field to set
 * up either a Form3 for "G" entries or a Form6 for "S" entries before showing it. Each such click
 * stores the new window in a static field, replacing the earlier reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace J1939TestApp
{
    public partial class Form4 : Form
    {
        public static Form3 wParamFrm;
        public static Form6 wStateParamFrm;

        public Form4()
        {
            InitializeComponent();
        }

        private void Form4_Load(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.AllowUserToAddRows = true;
            foreach (System.Collections.DictionaryEntry entry in glVars.J1587base)
            {
                // Field 8 marks the entry as watchable when it is "1", and field 0 is the name
                // shown in the second column.
                string[] s =(string[])entry.Value;
                if (s[8] == "1")
                {
                    DataGridViewRow row = new DataGridViewRow();

                    DataGridViewTextBoxCell newCell = new DataGridViewTextBoxCell();
                    newCell.Style = this.dataGridView1.RowTemplate.DefaultCellStyle; 
                    // button1_Click finds the entry again by this number's text, so key 84 is
                    // looked up as "84".
                    newCell.Value = Convert.ToUInt16(entry.Key);
                    row.Cells.Add(newCell);

                    newCell = new DataGridViewTextBoxCell();
                    newCell.Style = this.dataGridView1.RowTemplate.DefaultCellStyle;
                    newCell.Value = s[0];
                    row.Cells.Add(newCell);

                    this.dataGridView1.Rows.Add(row);
                }
            }
            // Full-row selection lets a click anywhere in a row make that row's PID the one used
            // by the Watch button.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing is selected, so there is no PID to watch.
            if (dataGridView1.CurrentCell == null)
                return;
            int rowIndex = dataGridView1.CurrentCell.RowIndex;
            // Fields used below: 1 is the type, 2 the timer flag, 3 the range, 4 the bit layout, 5
            // to 7 resolution, offset and units (or names and values for state types), and 9 the
            // timer value.
            string[] s = (string[])glVars.J1587base[dataGridView1.Rows[rowIndex].Cells[0].Value.ToString()];
            if (s[1] == "G")// parameter type
            {
                wParamFrm = new Form3();
                Hashtable itmList = new Hashtable();
                try
                {
                    // Add throws when the PID is already registered, and the catch swallows it, so
                    // the existing item list is kept and the new empty table is dropped.
                    glVars.wItemsTable.Add(dataGridView1.Rows[rowIndex].Cells[0].Value.ToString(), itmList);     // Pid key
                }
                catch (Exception)
                {
                }
                wParamFrm.Text = dataGridView1.Rows[rowIndex].Cells[1].Value.ToString();
                wParamFrm.wPID = dataGridView1.Rows[rowIndex].Cells[0].Value.ToString();
                // The count is one more than the number of ';', and the decrement drops that extra
                // one: "8x2;" gives 1 and "4x1;4x1;" gives 2, while "8x2" also gives 1.
                byte num = 1;
                for (int i = 0; i < s[4].Length; i++)        // bits number
                {
                    if (s[4].Substring(i, 1) == ";")
                        num++;
                }
                if (num > 1) // multi param
                    num--;
               
                if (num == 1)
                {
                    for (int i = 0; i < s[4].Length; i++)        // bits number
                    {
                        if (s[4].Substring(i, 1) == "x")
                        {
                            // A layout "NxM" gives N times M bits, so "8x2;" gives 16. Only the
                            // first 'x' is used, and with no 'x' BitsLen stays unset.
                            wParamFrm.BitsLen = (ushort)(Convert.ToUInt16(s[4].Substring(0, i)) * Convert.ToUInt16(s[4].Substring(i + 1, s[4].Length - i - 1).TrimEnd(';')));
                            break;
                        }
                    }
                }
                else
                    wParamFrm.MultiParam = true;

                wParamFrm.ParamsNum = num;
                wParamFrm.dataRange = s[3];
                wParamFrm.resolution = s[5];
                wParamFrm.offset = s[6];
                wParamFrm.units = s[7];
                // The timer is enabled only when field 2 is "1", with its value taken from field
                // 9.
                if (s[2] == "1")
                {
                    wParamFrm.timerEnabled = true;
                    wParamFrm.timerValue = s[9];
                }
                wParamFrm.Show();
            }
            else if (s[1] == "S")// state type
            {
                wStateParamFrm = new Form6();
                Hashtable itmList = new Hashtable();
                try
                {
                    glVars.wItemsTable.Add(dataGridView1.Rows[rowIndex].Cells[0].Value.ToString(), itmList);     // Pid key
                }
                catch (Exception)
                {
                }
                wStateParamFrm.Text = dataGridView1.Rows[rowIndex].Cells[1].Value.ToString();
                wStateParamFrm.wPID = dataGridView1.Rows[rowIndex].Cells[0].Value.ToString();
                byte num = 1;
                for (int i = 0; i < s[4].Length; i++)        // bits number
                {
                    if (s[4].Substring(i, 1) == ";")
                        num++;
                }
                if (num > 1) // multi param
                    num--;
                if (num == 1)
                {
                    // Unlike Form3, the state window keeps N and M as two columns of one row
                    // instead of their product.
                    wStateParamFrm.paramsBitsLen = new ushort[1, 2];
                    for (int i = 0; i < s[4].Length; i++)        // bits number
                    {
                        if (s[4].Substring(i, 1) == "x")
                        {
                            wStateParamFrm.paramsBitsLen[0, 0] = Convert.ToUInt16(s[4].Substring(0, i));
                            wStateParamFrm.paramsBitsLen[0, 1] = Convert.ToUInt16(s[4].Substring(i + 1, s[4].Length - i - 1).TrimEnd(';'));
                            break;
                        }
                    }
                    wStateParamFrm.parameters.Add(s[5]);
                    wStateParamFrm.values.Add(s[6]);
                }
                else  // multi param
                {
                    wStateParamFrm.MultiParam = true;
                    wStateParamFrm.paramsBitsLen = new ushort[num, 2];
                    // get params names, bits and values by ";"
                    List<string> temp = new List<string>();
                    // Splitting on ';' removes the separators, so no TrimEnd is needed before each
                    // "NxM" segment is parsed into its row.
                    glVars.SeparateElements(temp, ";", s[4]);
                    for (int pr = 0; pr < temp.Count; pr++)
                    {
                        for (int i = 0; i < temp[pr].Length; i++)        // bits number
                        {
                            if (temp[pr].Substring(i, 1) == "x")
                            {
                                wStateParamFrm.paramsBitsLen[pr, 0] = Convert.ToUInt16(temp[pr].Substring(0, i));
                                wStateParamFrm.paramsBitsLen[pr, 1] = Convert.ToUInt16(temp[pr].Substring(i + 1, temp[pr].Length - i - 1));
                                break;
                            }
                        }
                    }
                    // Names and values of the sub-parameters are separated by a backslash.
                    glVars.SeparateElements(wStateParamFrm.parameters, "\\", s[5]);
                    glVars.SeparateElements(wStateParamFrm.values, "\\", s[6]);
                }
                wStateParamFrm.ParamsNum = num;
                if (s[2] == "1")
                {
                    wStateParamFrm.timerEnabled = true;
                    wStateParamFrm.timerValue = s[9];
                }
                wStateParamFrm.Show();
            }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking reuses the Watch logic, which ignores its sender and event
            // arguments.
            button1_Click(null,null);
        }
    }
}
