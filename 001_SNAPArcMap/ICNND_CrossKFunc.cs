/*
 * Extends INonBasicPoint with the form-level settings of a simulation-based two-layer run:
 * captions, a simulation count, a numeric interval and bound, a third output directory and file
 * name, and a logging flag. Every member here has both a getter and a setter.
 */
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public interface ICNND_CrossKFunc : INonBasicPoint
    {
        // インタフェース定義
        #region インタフェース定義

        string FormCaption
        {
            set;
            get;
        }

        int SimulationCount
        {
            set;
            get;
        }

        double Interval
        {
            set;
            get;
        }

        double UpperLower
        {
            set;
            get;
        }

        string Dir3
        {
            set;
            get;
        }

        string FileName3
        {
            set;
            get;
        }

        string BinOrUnitCaption
        {
            set;
            get;
        }

        bool FlgOutputLog
        {
            set;
            get;
        }

        #endregion
    }
}
