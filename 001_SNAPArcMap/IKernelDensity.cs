/*
 * Extends the base point settings with kernel density inputs: bandwidth, cell width, and two
 * integer codes, Kernel and Continuous, whose allowed values this interface leaves open.
 */
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public interface IKernelDensity : IBasicPoint
    {
        // インタフェース定義
        #region インタフェース定義

        double BandWidth
        {
            set;
            get;
        }

        double CellWidth
        {
            set;
            get;
        }

        int Kernel
        {
            set;
            get;
        }

        int Continuous
        {
            set;
            get;
        }

        #endregion
    }
}
