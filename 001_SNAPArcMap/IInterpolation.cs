/*
 * Extends the base point settings with interpolation inputs: the observed-value field, bandwidth,
 * cell width, Rambda and a sample point count.
 */
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public interface IInterpolation : IBasicPoint
    {
        // インタフェース定義
        #region インタフェース定義

        string ObservedValueField
        {
            set;
            get;
        }

        int InterpolationType
        {
            // A plain int, so this interface puts no limit on which type codes a caller may set.
            set;
            get;
        }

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

        double Rambda
        {
            set;
            get;
        }

        int SamplePointCount
        {
            set;
            get;
        }

        #endregion
    }
}
