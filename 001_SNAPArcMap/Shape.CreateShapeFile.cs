/*
 * Builds and creates an empty temporary shapefile for a Shape, and adds a shorter AddField
 * overload. createShapeFile first clears the target name in prt_strDir and opens that folder as a
 * shapefile workspace. It then assembles two fields, a Z-aware geometry field of the class's
 * m_GeometryType and an integer "Id", and creates a simple feature class from them under
 * prt_strTempFileName.
 */
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Shape親クラス (shapefile creation)
    /// </summary>
    partial class Shape
    {
        #region メソッド

        /// <summary>
        /// 属性フィールドを追加する (scale 0)
        /// </summary>
        public bool AddField(string strFieldName, esriFieldType fieldType, bool blnNull,
            int intLength, int intPrecision)
        {
            // Forwards to the six-argument overload with a scale of 0, so callers that don't need
            // a scale can omit it.
            return AddField(strFieldName, fieldType, blnNull, intLength, intPrecision, 0);
        }

        /// <summary>
        /// Create the temporary shapefile prt_strTempFileName in prt_strDir:
        /// a Z-aware "Shape" field of the shape's geometry type and an "Id" field
        /// </summary>
        /// <returns>the new feature class</returns>
        private IFeatureClass createShapeFile()
        {
            cmmnFunction.DeleteSameFile(prt_strDir, prt_strTempFileName);

            // The folder itself is the workspace here, and each feature class in it is a set of
            // shapefile files; 0 is the window handle argument.
            IFeatureWorkspace pFWS = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(prt_strDir, 0);

            IFields pFields = new FieldsClass();
            IFieldsEdit pFieldsEdit = (IFieldsEdit)pFields;

            // Geometry
            IGeometryDef pGeomDef = new GeometryDefClass();
            IGeometryDefEdit pGeomDefEdit = (IGeometryDefEdit)pGeomDef;
            pGeomDefEdit.GeometryType_2 = m_GeometryType;
            // Every geometry stored in the new class must carry Z values.
            pGeomDefEdit.HasZ_2 = true;

            IField pField = new FieldClass();
            IFieldEdit pFieldEdit = (IFieldEdit)pField;
            pFieldEdit.Name_2 = "Shape";
            pFieldEdit.Type_2 = esriFieldType.esriFieldTypeGeometry;
            pFieldEdit.GeometryDef_2 = pGeomDef;
            pFieldsEdit.AddField(pField);

            // Id
            pField = new FieldClass();
            pFieldEdit = (IFieldEdit)pField;
            pFieldEdit.Name_2 = "Id";
            pFieldEdit.Type_2 = esriFieldType.esriFieldTypeInteger;
            pFieldsEdit.AddField(pField);

            // "Shape" must match the geometry field's name set above; the two nulls request the
            // default feature class types, and "" is the configuration keyword.
            return pFWS.CreateFeatureClass(prt_strTempFileName, pFields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
        }

        #endregion
    }
}
