// Stand-in for ArcObjects' ESRI.ArcGIS.Geodatabase: feature classes, features, cursors, fields and workspaces
// as the SNAP add-in calls them. The data live in memory; DataSourcesFile.cs reads and writes them as shapefiles.
using System;
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0,
        esriFieldTypeInteger = 1,
        esriFieldTypeSingle = 2,
        esriFieldTypeDouble = 3,
        esriFieldTypeString = 4,
        esriFieldTypeDate = 5,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7
    }

    public enum esriFeatureType
    {
        esriFTSimple = 1
    }

    public interface IFeatureClass
    {
        int FeatureCount(IQueryFilter filter);
        int FindField(string name);
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        esriGeometryType ShapeType { get; }
        string ShapeFieldName { get; }
        IFields Fields { get; }
        void AddField(IField field);
        void DeleteField(IField field);
        IFeatureBuffer CreateFeatureBuffer();
        IFeatureCursor Insert(bool useBuffering);
    }

    public interface IFeature
    {
        object get_Value(int index);
        IGeometry ShapeCopy { get; }
    }

    public interface IFeatureBuffer
    {
        IGeometry Shape { set; }
        void set_Value(int index, object value);
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        object InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    public interface ICursor { }

    public interface ISelectionSet
    {
        int Count { get; }
        void Search(IQueryFilter filter, bool recycling, out ICursor cursor);
    }

    public interface IQueryFilter { }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit
    {
        void AddField(IField field);
    }

    public interface IField
    {
        esriFieldType Type { get; }
        string Name { get; }
        IGeometryDef GeometryDef { get; }
    }

    public interface IFieldEdit
    {
        string Name_2 { set; }
        esriFieldType Type_2 { set; }
        bool IsNullable_2 { set; }
        int Length_2 { set; }
        int Precision_2 { set; }
        int Scale_2 { set; }
        IGeometryDef GeometryDef_2 { set; }
    }

    public interface IGeometryDef
    {
        bool HasZ { get; }
    }

    public interface IGeometryDefEdit
    {
        esriGeometryType GeometryType_2 { set; }
        bool HasZ_2 { set; }
    }

    public interface IDataset
    {
        IWorkspace Workspace { get; }
        string BrowseName { get; }
    }

    public interface IWorkspace
    {
        string PathName { get; }
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string name);
        IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid,
            esriFeatureType featureType, string shapeFieldName, string configKeyword);
    }

    public interface ITable { }

    public class FieldClass : IField, IFieldEdit
    {
        public string Name { get; private set; }
        public esriFieldType Type { get; private set; }
        public IGeometryDef GeometryDef { get; private set; }
        internal bool IsNullable { get; private set; }
        internal int Length { get; private set; }
        internal int Precision { get; private set; }
        internal int Scale { get; private set; }

        public string Name_2 { set { Name = value; } }
        public esriFieldType Type_2 { set { Type = value; } }
        public bool IsNullable_2 { set { IsNullable = value; } }
        public int Length_2 { set { Length = value; } }
        public int Precision_2 { set { Precision = value; } }
        public int Scale_2 { set { Scale = value; } }
        public IGeometryDef GeometryDef_2 { set { GeometryDef = value; } }

        /// <summary>
        /// Converts a value to what a shapefile field holds: Int32, Double, String or DateTime.
        /// Shapefiles have no nulls: a missing number is 0, a missing string "".
        /// </summary>
        internal object Coerce(object value)
        {
            if (value is DBNull) value = null;
            switch (Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    return Convert.ToInt32(value ?? 0, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return Convert.ToDouble(value ?? 0, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeString:
                    return Convert.ToString(value ?? "", CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeDate:
                    return value == null ? null : (object)Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }
    }

    public class FieldsClass : IFields, IFieldsEdit
    {
        internal readonly List<IField> m_fields = new List<IField>();

        public int FieldCount { get { return m_fields.Count; } }
        public IField get_Field(int index) { return m_fields[index]; }
        public void AddField(IField field) { m_fields.Add(field); }

        public int FindField(string name)
        {
            return m_fields.FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class GeometryDefClass : IGeometryDef, IGeometryDefEdit
    {
        public bool HasZ { get; private set; }
        internal esriGeometryType GeometryType { get; private set; }

        public esriGeometryType GeometryType_2 { set { GeometryType = value; } }
        public bool HasZ_2 { set { HasZ = value; } }
    }

    public class QueryFilterClass : IQueryFilter { }

    /// <summary>One row: values in field order; the Shape field holds the geometry.</summary>
    internal sealed class Feature : IFeature, IFeatureBuffer
    {
        internal readonly object[] m_values;
        private readonly int m_intShapeField;

        internal Feature(object[] values, int intShapeField)
        {
            m_values = values;
            m_intShapeField = intShapeField;
        }

        public object get_Value(int index)
        {
            return index == m_intShapeField ? ShapeCopy : m_values[index];
        }

        public IGeometry ShapeCopy
        {
            get { return m_intShapeField < 0 ? null : GeometryCopy.Copy(m_values[m_intShapeField] as IGeometry); }
        }

        public IGeometry Shape { set { m_values[m_intShapeField] = value; } }
        public void set_Value(int index, object value) { m_values[index] = value; }
    }

    /// <summary>A search cursor over rows, or an insert cursor that adds rows to a feature class on Flush.</summary>
    internal sealed class FeatureCursor : IFeatureCursor, ICursor
    {
        private readonly IEnumerator<Feature> m_features;
        private readonly ShapefileFeatureClass m_insertClass;
        private readonly List<object[]> m_pending = new List<object[]>();

        internal FeatureCursor(IEnumerable<Feature> features) { m_features = features.GetEnumerator(); }
        internal FeatureCursor(ShapefileFeatureClass insertClass) { m_insertClass = insertClass; }

        public IFeature NextFeature()
        {
            return m_features != null && m_features.MoveNext() ? m_features.Current : null;
        }

        /// <summary>
        /// Rows reach the feature class only when Flush calls AddRows, because this cursor is never
        /// told the buffering flag. An unbuffered ArcObjects insert cursor writes each row at once,
        /// so rows inserted here without a later Flush are lost.
        /// </summary>
        public object InsertFeature(IFeatureBuffer buffer)
        {
            object[] values = (object[])((Feature)buffer).m_values.Clone();
            int intOid = m_insertClass.PrepareRow(values, m_pending.Count);
            m_pending.Add(values);
            return intOid;
        }

        public void Flush()
        {
            if (m_insertClass == null) return;
            m_insertClass.AddRows(m_pending);
            m_pending.Clear();
        }
    }

    /// <summary>Selection of a feature layer: empty, so the add-in reads every feature.</summary>
    internal sealed class SelectionSet : ISelectionSet
    {
        /// <summary>
        /// The selection always counts 0 in this stub, and Search always yields an empty cursor,
        /// ignoring filter and recycling. In ArcObjects, the selection set holds the features
        /// selected in the layer and its search returns them.
        /// </summary>
        public int Count { get { return 0; } }

        public void Search(IQueryFilter filter, bool recycling, out ICursor cursor)
        {
            cursor = new FeatureCursor(new Feature[0]);
        }
    }
}
