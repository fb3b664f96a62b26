// Stand-in for ArcObjects' ESRI.ArcGIS.Carto: the map, layer and renderer interfaces the SNAP add-in calls,
// a feature layer over a feature class, and renderers that keep their settings in memory (no drawing).
using System.Collections.Generic;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    /// <summary>
    /// The map interfaces carry only the members the add-in calls; each ArcObjects interface of the
    /// same name has many more members.
    /// </summary>
    public interface IMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int index);
        void AddLayer(ILayer layer);
    }

    public interface IActiveView
    {
        IMap FocusMap { get; }
        void ContentsChanged();
        void Refresh();
    }

    public interface ILayer
    {
        string Name { get; set; }
        IEnvelope AreaOfInterest { get; }
        bool Visible { set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { set; }
        string DisplayField { set; }
    }

    public interface IFeatureSelection
    {
        ISelectionSet SelectionSet { get; }
    }

    public interface IGroupLayer { }

    public interface ICompositeLayer
    {
        int Count { get; }
        ILayer get_Layer(int index);
    }

    public interface IFeatureRenderer { }

    public interface IUniqueValueRenderer
    {
        int FieldCount { set; }
        void set_Field(int index, string fieldName);
        ISymbol DefaultSymbol { set; }
        bool UseDefaultSymbol { set; }
        void AddValue(string value, string fieldName, ISymbol symbol);
        void set_Label(string value, string label);
        void set_Symbol(string value, ISymbol symbol);
        int ValueCount { get; }
        string get_Value(int index);
        ISymbol get_Symbol(string value);
    }

    public interface IClassBreaksRenderer
    {
        string Field { set; }
        int BreakCount { set; }
        double MinimumBreak { set; }
        void set_Break(int index, double value);
        void set_Label(int index, string label);
        void set_Symbol(int index, ISymbol symbol);
    }

    public interface IClassBreaksUIProperties
    {
        string ColorRamp { set; }
        void set_LowBreak(int index, double value);
    }

    public interface ISimpleRenderer
    {
        ISymbol Symbol { set; }
    }

    public interface ITableHistogram
    {
        string Field { set; }
        ITable Table { set; }
    }

    /// <summary>A layer showing one feature class; its selection set stays empty.</summary>
    public class FeatureLayerClass : IGeoFeatureLayer, IFeatureSelection
    {
        private readonly ISelectionSet m_selectionSet = new SelectionSet();

        public string Name { get; set; }
        public bool Visible { set; private get; }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureRenderer Renderer { set; private get; }
        public string DisplayField { set; private get; }
        public ISelectionSet SelectionSet { get { return m_selectionSet; } }

        /// <summary>
        /// Only a shapefile feature class gives an extent here, and any other feature class gives
        /// null; ArcObjects returns the layer's extent whatever its data source.
        /// </summary>
        public IEnvelope AreaOfInterest
        {
            get
            {
                ShapefileFeatureClass pClass = FeatureClass as ShapefileFeatureClass;
                return pClass == null ? null : pClass.GetExtent();
            }
        }
    }

    /// <summary>Unique value renderer: values, labels and symbols in insertion order.</summary>
    public class UniqueValueRenderer : IUniqueValueRenderer, IFeatureRenderer
    {
        private string[] m_fields = new string[0];
        private ISymbol m_defaultSymbol;
        private bool m_blnUseDefault;
        private readonly List<string> m_values = new List<string>();
        private readonly Dictionary<string, string> m_labels = new Dictionary<string, string>();
        private readonly Dictionary<string, ISymbol> m_symbols = new Dictionary<string, ISymbol>();

        public int FieldCount { set { System.Array.Resize(ref m_fields, value); } }
        public void set_Field(int index, string fieldName) { m_fields[index] = fieldName; }
        public ISymbol DefaultSymbol { set { m_defaultSymbol = value; } }
        public bool UseDefaultSymbol { set { m_blnUseDefault = value; } }

        public void AddValue(string value, string fieldName, ISymbol symbol)
        {
            if (!m_values.Contains(value)) m_values.Add(value);
            m_symbols[value] = symbol;
        }

        public void set_Label(string value, string label) { m_labels[value] = label; }
        public void set_Symbol(string value, ISymbol symbol) { m_symbols[value] = symbol; }
        public int ValueCount { get { return m_values.Count; } }
        public string get_Value(int index) { return m_values[index]; }

        public ISymbol get_Symbol(string value)
        {
            ISymbol pSymbol;
            return m_symbols.TryGetValue(value, out pSymbol) ? pSymbol : (m_blnUseDefault ? m_defaultSymbol : null);
        }
    }

    public class UniqueValueRendererClass : UniqueValueRenderer { }

    /// <summary>Class breaks renderer: upper and lower breaks, labels and symbols per class.</summary>
    public class ClassBreaksRendererClass : IClassBreaksRenderer, IClassBreaksUIProperties, IFeatureRenderer
    {
        private string m_strField;
        private string m_strColorRamp;
        private double m_dblMinimumBreak;
        private double[] m_breaks = new double[0];
        private double[] m_lowBreaks = new double[0];
        private string[] m_labels = new string[0];
        private ISymbol[] m_symbols = new ISymbol[0];

        public string Field { set { m_strField = value; } }
        public double MinimumBreak { set { m_dblMinimumBreak = value; } }
        public string ColorRamp { set { m_strColorRamp = value; } }

        public int BreakCount
        {
            set
            {
                System.Array.Resize(ref m_breaks, value);
                System.Array.Resize(ref m_lowBreaks, value);
                System.Array.Resize(ref m_labels, value);
                System.Array.Resize(ref m_symbols, value);
            }
        }

        public void set_Break(int index, double value) { m_breaks[index] = value; }
        public void set_Label(int index, string label) { m_labels[index] = label; }
        public void set_Symbol(int index, ISymbol symbol) { m_symbols[index] = symbol; }
        public void set_LowBreak(int index, double value) { m_lowBreaks[index] = value; }
    }

    public class SimpleRendererClass : ISimpleRenderer, IFeatureRenderer
    {
        public ISymbol Symbol { set; private get; }
    }
}
