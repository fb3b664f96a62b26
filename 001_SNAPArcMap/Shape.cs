/*
 * Holds the directory, file name and geometry type for one output shapefile. The parameterized
 * constructor gets an IFeatureClass from createShapeFile, and AddField acts on that feature class.
 * AddField builds a field description and appends it to the feature class. It reports any failure
 * in a message box and returns false rather than throwing. Fields are appended in the order
 * AddField is called, so callers add them in the order the attribute table needs.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.COMSupport;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Carto;


namespace SNAP_ArcMap
{
    // **********************************************
    // -- Shape関連クラス
    // **********************************************

    /// <summary>
    /// Shape親クラス
    /// </summary>
    partial class Shape : System.IDisposable
    {
        /// <summary>
        /// Output location as given to the constructor; the parameterless constructor leaves these
        /// strings and the feature class null.
        /// </summary>
        protected string prt_strDir;
        protected string prt_strFileName;
        protected string prt_strTempFileName;
        /// <summary>
        /// Geometry type given at construction; it is assigned before createShapeFile is called, so
        /// it is already set during that call.
        /// </summary>
        private esriGeometryType m_GeometryType;
        /// <summary>
        /// Backing flag for UseValueToZ; set to 0 by the parameterized constructor and left at the
        /// int default of 0 by the parameterless one.
        /// </summary>
        private int m_intUseValueToZ;
        /// <summary>
        /// Feature class that AddField writes into; null until the parameterized constructor
        /// assigns the result of createShapeFile.
        /// </summary>
        protected IFeatureClass prt_FeatureClass;

        //------------------------------------------------------------------------------------
        //	コンストラクタ
        //------------------------------------------------------------------------------------
        public Shape()
        {
        }

        /// <summary>
        /// Every field is assigned before createShapeFile runs, so that call already sees the
        /// directory, both names and the geometry type.
        /// </summary>
        public Shape(string strDir, string strFileName, esriGeometryType geometryType)
        {
            prt_strDir = strDir;
            prt_strFileName = strFileName;
            // The temporary name is the file name plus "_tmp", e.g. "roads" becomes "roads_tmp".
            prt_strTempFileName = strFileName + "_tmp";

            m_GeometryType = geometryType;
            m_intUseValueToZ = 0;

            // シェープファイル作成
            prt_FeatureClass = createShapeFile();
        }


        //------------------------------------------------------------------------------------
        //	デストラクタ
        //------------------------------------------------------------------------------------
        public void Dispose()
        {

        }


        //------------------------------------------------------------------------------------
        //	プロパティ
        //------------------------------------------------------------------------------------
        #region プロパティ

        /// <summary>
        /// ｚ座標への出力値の使用可否フラグを設定，取得する
        /// </summary>
        /// <value>0：使用しない
        /// 1：使用する</value>
        public int UseValueToZ
        {
            get { return m_intUseValueToZ; }
            // Any int is stored as given; the documented values are 0 and 1, and no range check is
            // made.
            set { m_intUseValueToZ = value; }
        }

        #endregion


        //------------------------------------------------------------------------------------
        //	メソッド
        //------------------------------------------------------------------------------------
        #region メソッド

        /// <summary>
        /// 属性フィールドを追加する
        /// </summary>
        /// <param name="strFieldName">フィールド名</param>
        /// <param name="fieldType">型</param>
        /// <param name="blnNull">Nullを許容するかどうか</param>
        /// <param name="intLength">フィールドへの格納可能な値の長さ</param>
        /// <param name="intPrecision">double型の精度</param>
        /// <param name="intScale">double型のスケール</param>
        /// <returns>true:正常終了
        /// false:異常終了</returns>
        public bool AddField(string strFieldName, esriFieldType fieldType, bool blnNull,
            int intLength, int intPrecision, int intScale)
        {
            // Any exception is caught here, including a null feature class after the parameterless
            // constructor or a field definition the feature class refuses, and it becomes a
            // message box plus false.
            try
            {
                IField pField;
                IFieldEdit pFieldEdit;

                // フィールドセットを作る
                pField = new FieldClass();
                // The field is created through IField and configured through IFieldEdit, whose _2
                // setters are the writable forms of the field properties.
                pFieldEdit = (IFieldEdit)pField;                  // IFieldEditにキャスト

                // フィールドの情報をセットする
                pFieldEdit.Name_2 = strFieldName;
                pFieldEdit.Type_2 = fieldType;
                pFieldEdit.IsNullable_2 = blnNull;
                // Length, precision and scale are set for every field type; which of them take
                // effect depends on fieldType, e.g. length for text and precision/scale for
                // doubles.
                pFieldEdit.Length_2 = intLength;
                pFieldEdit.Precision_2 = intPrecision;     // 精度
                pFieldEdit.Scale_2 = intScale;             // スケール

                // シェープファイルのクラスの中にフィールドを格納する(順番を間違えないように！)
                prt_FeatureClass.AddField(pField);

                // True only means that no step threw an exception.
                return true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                    "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
        }



        #endregion
    }
}
