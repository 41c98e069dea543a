using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace J1939TestApp
{
    /// <summary>
    /// State shared by the windows and the bus reader.
    /// </summary>
    public static class glVars
    {
        /// <summary>
        /// The J1587 parameters, key the PID as a decimal string, value the ten columns of its line
        /// in J1587base.txt (name, type, request timer, range, bits, resolution or field names,
        /// offset or state names, units, watchable, request interval).
        /// </summary>
        public static Hashtable J1587base = LoadJ1587base();
        /// <summary>PID string to a Hashtable of replying MID string to its data bytes as text.</summary>
        public static Hashtable wItemsTable = new Hashtable();
        public static object wItemsSynch = new object();
        /// <summary>Set while the bus is silent.</summary>
        public static volatile bool resetGauges = false;
        /// <summary>The MID the requests are sent from: Off-Board Diagnostics #1.</summary>
        public static byte MID = 172;

        private static Hashtable devices = new Hashtable()
        {
            { "128", "Engine #1" }, { "129", "Turbocharger" }, { "130", "Transmission" },
            { "131", "Power Takeoff" }, { "132", "Axle, Power Unit" }, { "136", "Brakes, Power Unit" },
            { "140", "Instrument Cluster" }, { "141", "Trip Recorder" }, { "142", "Vehicle Management System" },
            { "143", "Fuel System" }, { "144", "Cruise Control" }, { "172", "Off-Board Diagnostics #1" }
        };

        private static Hashtable LoadJ1587base()
        {
            Hashtable table = new Hashtable();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "J1587base.txt");
            foreach (string line in File.ReadAllLines(file))
            {
                string[] cols = line.Split('|');
                if (cols.Length == 11)
                    table[cols[0]] = cols.Skip(1).ToArray();
            }
            return table;
        }

        public static string GetDevice(string mid)
        {
            return (string)devices[mid] ?? "Unknown";
        }

        /// <summary>
        /// Appends the pieces of text between separators to into; a trailing separator adds no
        /// empty piece.
        /// </summary>
        public static void SeparateElements(List<string> into, string separator, string text)
        {
            int start = 0;
            for (int i = text.IndexOf(separator); i >= 0; i = text.IndexOf(separator, start))
            {
                into.Add(text.Substring(start, i - start));
                start = i + separator.Length;
            }
            if (start < text.Length)
                into.Add(text.Substring(start));
        }
    }
}
