/*
 * Base settings contract for a network analysis: the network layer and its fields, two output
 * locations, output flags, helpers that fill form controls from the map, and Excecute to run.
 * Implementations store values through the properties and read them only when Excecute is called.
 */
using System;

namespace SNAP_ArcMap
{
    /// <summary>
    /// IDisposable lets the commands wrap an implementation in a using block around its dialog.
    /// </summary>
    public interface INetwork : IDisposable
    {
        // インタフェース定義
        #region インタフェース定義

        bool Network_3D
        {
            set;
            get;
        }

        string Network_Layer
        {
            set;
            get;
        }

        string Network_GroupNoField
        {
            set;
            get;
        }

        string Network_LogicalLengthField
        {
            set;
            get;
        }

        string DirectedField
        {
            set;
            get;
        }

        int Direction
        {
            // An integer code read together with DirectedField; amClumping also passes it to the
            // shortest-path step.
            set;
            get;
        }

        string Dir1
        {
            set;
            get;
        }

        string FileName1
        {
            set;
            get;
        }

        string Dir2
        {
            set;
            get;
        }

        string FileName2
        {
            set;
            get;
        }

        bool Output_Node
        {
            set;
            get;
        }

        bool Output_AccessPoint
        {
            set;
            get;
        }

        bool Output_NonAccessPoint
        {
            set;
            get;
        }

        bool Output_BoundaryPoint
        {
            set;
            get;
        }

        // 各コントロールの初期生メソッド
        void SetNetworkLayerNameToComboBox(System.Windows.Forms.ComboBox cboBox);
        void Set3DCheckBox(System.Windows.Forms.CheckBox chkBox, string strLayerName);
        /// <summary>
        /// intFieldType narrows which field types are offered; the implementations pass it
        /// unchanged to cmmnArcMap.
        /// </summary>
        void SetFieldNameToComboBox(System.Windows.Forms.ComboBox cboBox, string strLayerName, int intFieldType);
        void SetLogicalLengthFieldNameToComboBox(System.Windows.Forms.ComboBox cboBox, string strLayerName);

        // 実行
        bool Excecute();

        #endregion
    }
}
