using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SNAP.Tests
{
    /// <summary>
    /// What a job test needs: the host's application with shapefile layers written into a temporary folder,
    /// and the message boxes of a run answered by the test itself.
    /// </summary>
    public abstract class JobHost : IDisposable
    {
        /// <summary>
        /// A new folder per instance, and xUnit makes one instance per test, so no test reads
        /// another's layers or output.
        /// </summary>
        protected readonly string m_strDir = Path.Combine(Path.GetTempPath(), "snap_job_" + Guid.NewGuid().ToString("N"));
        protected readonly SNAPHost.HostApplication m_application = new SNAPHost.HostApplication();
        private static readonly GeometryFactory m_factory = new GeometryFactory();

        protected JobHost() { Directory.CreateDirectory(m_strDir); }

        /// <summary>
        /// Recursive, so the files the job wrote go too.
        /// </summary>
        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>The output folder as the dialogs hand it on (ending with the separator)</summary>
        protected string Dir { get { return m_strDir + Path.DirectorySeparatorChar; } }

        /// <summary>
        /// A network layer "net": each link (x1, y1, x2, y2) with GrpNo = its number, Dir = 1 (2 where listed)
        /// and the integer LogLen = twice its drawn length
        /// </summary>
        protected void AddNetwork(double[][] aryLink, params int[] aryUp)
        {
            // LogLen example: a 100 m link gets 200 and the 80 m side link 160, rounded to an
            // integer.
            AddLayer("net", aryLink.Select((s, i) => new Feature(m_factory.CreateLineString(new[] { new Coordinate(s[0], s[1]), new Coordinate(s[2], s[3]) }),
                new AttributesTable { { "GrpNo", i + 1 }, { "Dir", aryUp.Contains(i + 1) ? 2 : 1 },
                    { "LogLen", (int)Math.Round(2 * Math.Sqrt((s[2] - s[0]) * (s[2] - s[0]) + (s[3] - s[1]) * (s[3] - s[1]))) } })));
        }

        /// <summary>A point layer: each point (x, y) with ID = its number and Value (the third number, if any)</summary>
        protected void AddPoints(string strName, params double[][] aryPoint)
        {
            // Two numbers give Value = 0.0.
            AddLayer(strName, aryPoint.Select((p, i) => new Feature(m_factory.CreatePoint(new Coordinate(p[0], p[1])),
                new AttributesTable { { "ID", i + 1 }, { "Value", p.Length > 2 ? p[2] : 0.0 } })));
        }

        private void AddLayer(string strName, IEnumerable<IFeature> features)
        {
            string strPath = Path.Combine(m_strDir, strName + ".shp");
            // The file is written before the layer joins the map, so the map gets a layer whose
            // file already exists.
            Shapefile.WriteAllFeatures(features, strPath);
            m_application.AddShapefile(strPath);
        }

        /// <summary>The attribute rows of a shapefile the job wrote</summary>
        protected List<IAttributesTable> Read(string strName)
        {
            return Shapefile.ReadAllFeatures(Path.Combine(m_strDir, strName + ".shp")).Select(f => f.Attributes).ToList();
        }

        protected List<string[]> Csv(string strName)
        {
            // Split on every comma with no quoting, so a field must hold no comma.
            return File.ReadAllLines(Path.Combine(m_strDir, strName)).Select(l => l.Split(',')).ToList();
        }

        protected List<string> LayerNames()
        {
            // Index 0 first, so layers added later come last.
            return Enumerable.Range(0, m_application.Map.LayerCount).Select(i => m_application.Map.get_Layer(i).Name).ToList();
        }

        /// <summary>Runs fRun and answers every message box it raises with the next of aryButton (the last one repeats)</summary>
        protected static List<string> Answering(Func<bool> fRun, out bool blnResult, params string[] aryButton)
        {
            List<string> lstMessage = new List<string>();
            // A Windows Forms timer ticks on the UI thread while a modal message box pumps
            // messages, so it fires while fRun waits in the box.
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    // OpenForms is shared by the whole process, hence the assembly-wide switch-off
                    // of parallel tests. The list is copied because clicking closes the form while
                    // the list is walked.
                    foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text lives in a private field; if the field is absent, GetField
                        // returns null and this throws.
                        lstMessage.Add((string)frm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm));
                        // The count is already raised, so with "No", "OK" the first box gets "No"
                        // and every later box "OK".
                        string strButton = aryButton[Math.Min(lstMessage.Count, aryButton.Length) - 1];
                        // Single throws if no button carries that text, which fails the test.
                        frm.Controls.OfType<Button>().Single(b => b.Text == strButton).PerformClick();
                    }
                };
                timer.Start();
                // The timer stops when fRun returns, so no box after that is answered.
                blnResult = fRun();
            }
            return lstMessage;
        }

        /// <summary>fRun under a culture that writes decimals with a comma</summary>
        protected static Func<bool> InCommaCulture(Func<bool> fRun)
        {
            return () =>
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                // de-DE writes 0.5 as "0,5". The culture is restored in finally even if fRun
                // throws.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try { return fRun(); }
                finally { CultureInfo.CurrentCulture = culture; }
            };
        }

        /// <summary>The network layer "net" as the dialogs hand it on</summary>
        protected static void SetNetwork(SNAP_ArcMap.INetwork pNetwork)
        {
            pNetwork.Network_Layer = "net";
            pNetwork.Network_GroupNoField = "GrpNo";
            pNetwork.DirectedField = "Dir";
        }

        /// <summary>The text of message MSG_intNo</summary>
        protected static string Message(int intNo)
        {
            return SNAP_ArcMap.Properties.Resources.ResourceManager.GetString("MSG_" + intNo);
        }

        /// <summary>
        /// Invariant, so "105.5" reads the same whatever culture a test set.
        /// </summary>
        protected static double D(object obj) { return Convert.ToDouble(obj, System.Globalization.CultureInfo.InvariantCulture); }
    }
}
