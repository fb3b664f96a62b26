// Host example: does ArcMap's part for the SNAP add-in: the application object handed to every command,
// its document, the map of layers and the status bar with its progress bar.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

namespace SNAPHost
{
    /// <summary>The application: one document with one map, and a status bar.</summary>
    public class HostApplication : IApplication, IMxApplication
    {
        private readonly Map m_map = new Map();
        private readonly MxDocument m_document;
        private readonly StatusBar m_statusBar = new StatusBar();

        public HostApplication()
        {
            m_document = new MxDocument(m_map);
        }

        public IDocument Document { get { return m_document; } }
        public IStatusBar StatusBar { get { return m_statusBar; } }
        public Map Map { get { return m_map; } }

        /// <summary>Opens a shapefile as a feature layer named after the file and adds it to the map.</summary>
        public IFeatureLayer AddShapefile(string strPath)
        {
            strPath = Path.GetFullPath(strPath);
            string strName = Path.GetFileNameWithoutExtension(strPath);
            IWorkspace pWorkspace = new ShapefileWorkspaceFactoryClass().OpenFromFile(Path.GetDirectoryName(strPath), 0);
            IFeatureLayer pLayer = new FeatureLayerClass();
            pLayer.FeatureClass = ((IFeatureWorkspace)pWorkspace).OpenFeatureClass(strName);
            pLayer.Name = strName;
            m_map.AddLayer(pLayer);
            return pLayer;
        }
    }

    public class MxDocument : IMxDocument, IDocument
    {
        private readonly Map m_map;

        public MxDocument(Map map) { m_map = map; }

        public IActiveView ActiveView { get { return m_map; } }
        public void UpdateContents() { m_map.ContentsChanged(); }
    }

    /// <summary>The map and its view; LayersChanged tells the window to list the layers again.</summary>
    public class Map : IMap, IActiveView
    {
        private readonly List<ILayer> m_layers = new List<ILayer>();

        public event EventHandler LayersChanged;

        public IMap FocusMap { get { return this; } }
        public int LayerCount { get { return m_layers.Count; } }
        public ILayer get_Layer(int index) { return m_layers[index]; }

        public void AddLayer(ILayer layer)
        {
            m_layers.Add(layer);
            ContentsChanged();
        }

        public void ContentsChanged()
        {
            if (LayersChanged != null) LayersChanged(this, EventArgs.Empty);
        }

        /// <summary>Nothing is drawn.</summary>
        public void Refresh() { }
    }

    /// <summary>Status bar: a message and a progress bar, both shown in the host window's status strip.</summary>
    public class StatusBar : IStatusBar, IStepProgressor
    {
        private int m_intStep = 1;

        public readonly ToolStripStatusLabel MessageLabel = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        public readonly ToolStripProgressBar ProgressControl = new ToolStripProgressBar { Visible = false };

        public IStepProgressor ProgressBar { get { return this; } }

        public int Position
        {
            set { ProgressControl.Value = Math.Max(ProgressControl.Minimum, Math.Min(ProgressControl.Maximum, value)); }
        }

        public void ShowProgressBar(string message, int min, int max, int step, bool onePanel)
        {
            ProgressControl.Minimum = min;
            ProgressControl.Maximum = max;
            ProgressControl.Value = min;
            m_intStep = step;
            ProgressControl.Visible = true;
            set_Message(0, message);
        }

        public void StepProgressBar()
        {
            ProgressControl.Value = Math.Min(ProgressControl.Maximum, ProgressControl.Value + m_intStep);
            Repaint();
        }

        public void set_Message(int pane, string message)
        {
            MessageLabel.Text = message;
            Repaint();
        }

        public void HideProgressBar()
        {
            ProgressControl.Visible = false;
        }

        /// <summary>The analyses run on the window's thread, so the strip is painted at once.</summary>
        private void Repaint()
        {
            if (MessageLabel.Owner != null) MessageLabel.Owner.Refresh();
        }
    }
}
