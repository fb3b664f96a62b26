// Stand-in for ArcObjects' ESRI.ArcGIS.DataSourcesFile: a shapefile workspace (a folder) whose feature classes
// are read from and written to .shp/.shx/.dbf files with NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        /// <summary>Opens a folder; a trailing separator is dropped.</summary>
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            string strDir = fileName;
            if (strDir.Length > 1) strDir = strDir.TrimEnd(Path.DirectorySeparatorChar);
            // A missing folder throws DirectoryNotFoundException in this stub, whereas ArcObjects
            // reports such failures through a COMException.
            if (!Directory.Exists(strDir)) throw new DirectoryNotFoundException(fileName);
            return new ShapefileWorkspace(strDir);
        }
    }

    internal sealed class ShapefileWorkspace : IWorkspace, IFeatureWorkspace
    {
        public string PathName { get; private set; }

        internal ShapefileWorkspace(string strDir) { PathName = strDir; }

        public IFeatureClass OpenFeatureClass(string name)
        {
            ShapefileFeatureClass pClass = new ShapefileFeatureClass(this, name);
            pClass.Load();
            return pClass;
        }

        public IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid,
            esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            ShapefileFeatureClass pClass = new ShapefileFeatureClass(this, name);
            if (!HasType(fields, esriFieldType.esriFieldTypeOID)) pClass.AddOidField();
            for (int i = 0; i < fields.FieldCount; i++) pClass.m_fields.AddField(fields.get_Field(i));
            pClass.Save();
            return pClass;
        }

        private static bool HasType(IFields fields, esriFieldType type)
        {
            for (int i = 0; i < fields.FieldCount; i++)
                if (fields.get_Field(i).Type == type) return true;
            return false;
        }
    }

    /// <summary>
    /// A shapefile held in memory: FID, Shape and the .dbf fields. Integers are held as Int32, reals as Double.
    /// Schema changes and flushed inserts are written back to the files at once.
    /// </summary>
    internal sealed class ShapefileFeatureClass : IFeatureClass, IDataset, ITable
    {
        internal readonly FieldsClass m_fields = new FieldsClass();
        private readonly List<object[]> m_rows = new List<object[]>();
        private readonly ShapefileWorkspace m_workspace;
        private readonly string m_strName;

        internal ShapefileFeatureClass(ShapefileWorkspace workspace, string strName)
        {
            m_workspace = workspace;
            m_strName = strName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) ? strName.Substring(0, strName.Length - 4) : strName;
        }

        private string ShpPath { get { return Path.Combine(m_workspace.PathName, m_strName + ".shp"); } }
        private int ShapeField { get { return FindType(esriFieldType.esriFieldTypeGeometry); } }

        private GeometryDefClass GeometryDef
        {
            get { return ShapeField < 0 ? null : m_fields.get_Field(ShapeField).GeometryDef as GeometryDefClass; }
        }

        private bool HasZ { get { return GeometryDef != null && GeometryDef.HasZ; } }

        public IWorkspace Workspace { get { return m_workspace; } }
        public string BrowseName { get { return m_strName; } }
        public string ShapeFieldName { get { return ShapeField < 0 ? "" : m_fields.get_Field(ShapeField).Name; } }
        public IFields Fields { get { return m_fields; } }
        public esriGeometryType ShapeType { get { return GeometryDef == null ? esriGeometryType.esriGeometryNull : GeometryDef.GeometryType; } }
        /// <summary>
        /// The filter is ignored and every row is counted; ArcObjects counts only the features the
        /// filter selects (all of them when it is null).
        /// </summary>
        public int FeatureCount(IQueryFilter filter) { return m_rows.Count; }
        public int FindField(string name) { return m_fields.FindField(name); }

        /// <summary>
        /// This stub ignores both the filter and the recycling flag and returns every row;
        /// ArcObjects returns only the features the filter selects.
        /// </summary>
        public IFeatureCursor Search(IQueryFilter filter, bool recycling)
        {
            int intShape = ShapeField;
            return new FeatureCursor(m_rows.ConvertAll(r => new Feature(r, intShape)));
        }

        public void AddField(IField field)
        {
            m_fields.AddField(field);
            for (int i = 0; i < m_rows.Count; i++)
            {
                object[] row = m_rows[i];
                Array.Resize(ref row, m_fields.FieldCount);
                row[row.Length - 1] = ((FieldClass)field).Coerce(null);
                m_rows[i] = row;
            }
            Save();
        }

        public void DeleteField(IField field)
        {
            int intField = m_fields.m_fields.IndexOf(field);
            m_fields.m_fields.RemoveAt(intField);
            for (int i = 0; i < m_rows.Count; i++)
            {
                List<object> row = new List<object>(m_rows[i]);
                row.RemoveAt(intField);
                m_rows[i] = row.ToArray();
            }
            Save();
        }

        public IFeatureBuffer CreateFeatureBuffer() { return new Feature(new object[m_fields.FieldCount], ShapeField); }
        public IFeatureCursor Insert(bool useBuffering) { return new FeatureCursor(this); }

        /// <summary>Gives a row to be inserted its FID and its values the field types; returns the FID.</summary>
        internal int PrepareRow(object[] values, int intPending)
        {
            int intOid = m_rows.Count + intPending;
            for (int i = 0; i < values.Length; i++)
            {
                FieldClass pField = (FieldClass)m_fields.get_Field(i);
                if (pField.Type == esriFieldType.esriFieldTypeOID) values[i] = intOid;
                else if (pField.Type == esriFieldType.esriFieldTypeGeometry) values[i] = GeometryCopy.Copy(values[i] as IGeometry);
                else values[i] = pField.Coerce(values[i]);
            }
            return intOid;
        }

        internal void AddRows(List<object[]> rows)
        {
            m_rows.AddRange(rows);
            Save();
        }

        internal IEnvelope GetExtent()
        {
            Envelope pEnvelope = new Envelope();
            int intShape = ShapeField;
            foreach (object[] row in m_rows)
                foreach (PointClass pPoint in GeometryCopy.Points(row[intShape] as IGeometry)) pEnvelope.Add(pPoint, HasZ);
            return pEnvelope;
        }

        internal void AddOidField()
        {
            m_fields.AddField(new FieldClass { Name_2 = "FID", Type_2 = esriFieldType.esriFieldTypeOID });
        }

        private int FindType(esriFieldType type)
        {
            return m_fields.m_fields.FindIndex(f => f.Type == type);
        }

        internal void Load()
        {
            using (ShapefileReader reader = Shapefile.OpenRead(ShpPath, new ShapefileReaderOptions()))
            {
                ShapeType shapeType = reader.ShapeType;
                bool blnHasZ = shapeType == NetTopologySuite.IO.Esri.ShapeType.PointZM || shapeType == NetTopologySuite.IO.Esri.ShapeType.PolyLineZM
                    || shapeType == NetTopologySuite.IO.Esri.ShapeType.PolygonZM || shapeType == NetTopologySuite.IO.Esri.ShapeType.MultiPointZM;
                AddOidField();
                m_fields.AddField(new FieldClass
                {
                    Name_2 = "Shape",
                    Type_2 = esriFieldType.esriFieldTypeGeometry,
                    GeometryDef_2 = new GeometryDefClass { GeometryType_2 = ToEsriType(shapeType), HasZ_2 = blnHasZ }
                });
                foreach (DbfField dbf in reader.Fields)
                    m_fields.AddField(new FieldClass { Name_2 = dbf.Name, Type_2 = ToEsriType(dbf), Length_2 = dbf.Length, Scale_2 = dbf.NumericScale });

                bool blnDeleted;
                while (reader.Read(out blnDeleted))
                {
                    if (blnDeleted) continue;
                    object[] row = new object[m_fields.FieldCount];
                    row[0] = m_rows.Count;
                    row[1] = ToEsriGeometry(reader.Geometry, blnHasZ);
                    for (int i = 0; i < reader.Fields.Count; i++)
                        row[i + 2] = ((FieldClass)m_fields.get_Field(i + 2)).Coerce(reader.Fields[i].Value);
                    m_rows.Add(row);
                }
            }
        }

        internal void Save()
        {
            List<DbfField> dbfFields = new List<DbfField>();
            List<int> columns = new List<int>();
            for (int i = 0; i < m_fields.FieldCount; i++)
            {
                DbfField dbf = ToDbfField((FieldClass)m_fields.get_Field(i));
                if (dbf == null) continue;
                dbfFields.Add(dbf);
                columns.Add(i);
            }

            bool blnPoint = ShapeType == esriGeometryType.esriGeometryPoint;
            // Polygon and multipoint feature classes throw NotSupportedException on save in this
            // stub, while ArcObjects writes those shapefile types.
            if (!blnPoint && ShapeType != esriGeometryType.esriGeometryPolyline)
                throw new NotSupportedException("Only point and polyline shapefiles can be written.");
            ShapeType shapeType = blnPoint
                ? (HasZ ? NetTopologySuite.IO.Esri.ShapeType.PointZM : NetTopologySuite.IO.Esri.ShapeType.Point)
                : (HasZ ? NetTopologySuite.IO.Esri.ShapeType.PolyLineZM : NetTopologySuite.IO.Esri.ShapeType.PolyLine);

            int intShape = ShapeField;
            using (ShapefileWriter writer = Shapefile.OpenWrite(ShpPath, new ShapefileWriterOptions(shapeType, dbfFields.ToArray())))
            {
                foreach (object[] row in m_rows)
                {
                    writer.Geometry = ToNtsGeometry(row[intShape] as IGeometry, HasZ);
                    for (int j = 0; j < columns.Count; j++) writer.Fields[j].Value = row[columns[j]];
                    writer.Write();
                }
            }
        }

        private static esriGeometryType ToEsriType(ShapeType shapeType)
        {
            switch (shapeType)
            {
                case NetTopologySuite.IO.Esri.ShapeType.Point:
                case NetTopologySuite.IO.Esri.ShapeType.PointM:
                case NetTopologySuite.IO.Esri.ShapeType.PointZM:
                    return esriGeometryType.esriGeometryPoint;
                case NetTopologySuite.IO.Esri.ShapeType.PolyLine:
                case NetTopologySuite.IO.Esri.ShapeType.PolyLineM:
                case NetTopologySuite.IO.Esri.ShapeType.PolyLineZM:
                    return esriGeometryType.esriGeometryPolyline;
                case NetTopologySuite.IO.Esri.ShapeType.Polygon:
                case NetTopologySuite.IO.Esri.ShapeType.PolygonM:
                case NetTopologySuite.IO.Esri.ShapeType.PolygonZM:
                    return esriGeometryType.esriGeometryPolygon;
                case NetTopologySuite.IO.Esri.ShapeType.MultiPoint:
                case NetTopologySuite.IO.Esri.ShapeType.MultiPointM:
                case NetTopologySuite.IO.Esri.ShapeType.MultiPointZM:
                    return esriGeometryType.esriGeometryMultipoint;
                default:
                    return esriGeometryType.esriGeometryNull;
            }
        }

        /// <summary>Whole numbers up to 10 digits become Integer, other numbers Double.</summary>
        private static esriFieldType ToEsriType(DbfField dbf)
        {
            switch (dbf.FieldType)
            {
                case DbfType.Numeric:
                case DbfType.Float:
                    return dbf.NumericScale == 0 && dbf.Length <= 10 ? esriFieldType.esriFieldTypeInteger : esriFieldType.esriFieldTypeDouble;
                case DbfType.Date:
                    return esriFieldType.esriFieldTypeDate;
                default:
                    return esriFieldType.esriFieldTypeString;
            }
        }

        private static DbfField ToDbfField(FieldClass pField)
        {
            switch (pField.Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                    return pField.Length > 0 ? new DbfNumericInt32Field(pField.Name, Math.Min(pField.Length, 10)) : new DbfNumericInt32Field(pField.Name);
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return pField.Length > 0 ? new DbfNumericDoubleField(pField.Name, pField.Length, pField.Scale) : new DbfNumericDoubleField(pField.Name);
                case esriFieldType.esriFieldTypeString:
                    return new DbfCharacterField(pField.Name, pField.Length > 0 ? pField.Length : 254);
                case esriFieldType.esriFieldTypeDate:
                    return DbfField.Create(pField.Name, typeof(DateTime));
                default:
                    return null;
            }
        }

        private static IGeometry ToEsriGeometry(Nts.Geometry geometry, bool blnHasZ)
        {
            if (geometry == null || geometry.IsEmpty) return null;
            if (geometry is Nts.Point)
                return ToEsriPoint(geometry.Coordinate, blnHasZ);
            // Polygon and multipoint shapes load as null geometry in this stub, unlike ArcObjects,
            // which reads them as polygons and multipoints.
            if (!(geometry is Nts.LineString || geometry is Nts.MultiLineString)) return null;
            PolylineClass pLine = new PolylineClass { ZAware = blnHasZ };
            for (int i = 0; i < geometry.NumGeometries; i++)
            {
                List<PointClass> path = new List<PointClass>();
                foreach (Nts.Coordinate c in geometry.GetGeometryN(i).Coordinates) path.Add(ToEsriPoint(c, blnHasZ));
                pLine.m_paths.Add(path);
            }
            return pLine;
        }

        private static PointClass ToEsriPoint(Nts.Coordinate c, bool blnHasZ)
        {
            return new PointClass { X = c.X, Y = c.Y, Z = blnHasZ ? c.Z : double.NaN, ZAware = blnHasZ };
        }

        private static Nts.Geometry ToNtsGeometry(IGeometry pGeometry, bool blnHasZ)
        {
            Nts.GeometryFactory factory = Nts.GeometryFactory.Default;
            if (pGeometry is PointClass) return factory.CreatePoint(ToNtsCoordinate((PointClass)pGeometry, blnHasZ));
            PolylineClass pLine = pGeometry as PolylineClass;
            if (pLine == null) return null;
            Nts.LineString[] lines = pLine.m_paths.ConvertAll(path =>
                factory.CreateLineString(path.ConvertAll(p => ToNtsCoordinate(p, blnHasZ)).ToArray())).ToArray();
            return factory.CreateMultiLineString(lines);
        }

        private static Nts.Coordinate ToNtsCoordinate(PointClass pPoint, bool blnHasZ)
        {
            return blnHasZ ? new Nts.CoordinateZ(pPoint.X, pPoint.Y, double.IsNaN(pPoint.Z) ? 0 : pPoint.Z) : new Nts.Coordinate(pPoint.X, pPoint.Y);
        }
    }
}
