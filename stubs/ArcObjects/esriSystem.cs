// Stand-in for ArcObjects' ESRI.ArcGIS.esriSystem: the status bar interfaces (the host implements them)
// and quantile classification, computed for real from a histogram.
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    public interface IStatusBar
    {
        IStepProgressor ProgressBar { get; }
        void ShowProgressBar(string message, int min, int max, int step, bool onePanel);
        void StepProgressBar();
        void set_Message(int pane, string message);
        void HideProgressBar();
    }

    public interface IStepProgressor
    {
        int Position { set; }
    }

    public interface IClassifyGEN
    {
        void Classify(object values, object frequencies, ref int numClasses);
        object ClassBreaks { get; }
    }

    /// <summary>
    /// Quantile classes: breaks[0] is the smallest value, breaks[i] the value below which about i/n of the
    /// counts fall. Breaks that coincide are merged, which lowers numClasses.
    /// </summary>
    public class QuantileClass : IClassifyGEN
    {
        private double[] m_breaks = new double[0];

        public object ClassBreaks { get { return m_breaks; } }

        public void Classify(object values, object frequencies, ref int numClasses)
        {
            double[] dblValues = (double[])values;
            int[] intFreqs = (int[])frequencies;
            List<double> breaks = new List<double>();
            long lngTotal = 0;
            foreach (int f in intFreqs) lngTotal += f;
            if (dblValues.Length == 0 || numClasses < 1)
            {
                m_breaks = new double[0];
                numClasses = 0;
                return;
            }

            breaks.Add(dblValues[0]);
            long lngCum = 0;
            int k = 1;
            for (int i = 0; i < dblValues.Length && k < numClasses; i++)
            {
                lngCum += intFreqs[i];
                while (k < numClasses && lngCum * numClasses >= k * lngTotal)
                {
                    if (dblValues[i] > breaks[breaks.Count - 1]) breaks.Add(dblValues[i]);
                    k++;
                }
            }
            double dblMax = dblValues[dblValues.Length - 1];
            if (dblMax > breaks[breaks.Count - 1] || breaks.Count == 1) breaks.Add(dblMax);
            m_breaks = breaks.ToArray();
            numClasses = m_breaks.Length - 1;
        }
    }
}
