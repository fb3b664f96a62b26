/*
 * Adds base point settings to the network contract: a point layer name, an optional group-number
 * field and a buffer radius. It also adds a helper that fills a combo box with point layers.
 */
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public interface IBasicPoint : INetwork
    {
        // インタフェース定義
        #region インタフェース定義

        string BasicPoint_Layer
        {
            set;
            get;
        }

        string BasicPoint_GroupNoField
        {
            set;
            get;
        }

        double BasicPoint_Buffer
        {
            set;
            get;
        }

        // 各コントロールの初期生メソッド
        void SetPointLayerNameToComboBox(ComboBox cboBox);

        #endregion
    }
}
