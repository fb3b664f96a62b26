// Stand-in for ArcObjects' ESRI.ArcGIS.Display: colours, symbols and colour ramps as the SNAP add-in calls them.
// They keep their settings in memory; the ramps compute their colours (nothing is drawn).
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.Display
{
    public enum esriSimpleLineStyle
    {
        esriSLSSolid = 0
    }

    public enum esriColorRampAlgorithm
    {
        esriCIELabAlgorithm = 1
    }

    public interface IColor { }

    public interface IRgbColor : IColor
    {
        int Red { set; }
        int Green { set; }
        int Blue { set; }
    }

    public interface ISymbol { }

    public interface ISimpleMarkerSymbol
    {
        double Size { set; }
        IColor Color { set; }
        bool Outline { set; }
        IColor OutlineColor { set; }
        double OutlineSize { set; }
    }

    public interface ISimpleLineSymbol
    {
        esriSimpleLineStyle Style { set; }
        double Width { set; }
        IColor Color { set; }
    }

    public interface IAlgorithmicColorRamp
    {
        esriColorRampAlgorithm Algorithm { set; }
        IColor FromColor { set; }
        IColor ToColor { set; }
        int Size { set; }
        void CreateRamp(out bool ok);
        IEnumColors Colors { get; }
    }

    public interface IRandomColorRamp
    {
        int Size { set; }
        void CreateRamp(out bool ok);
        IEnumColors Colors { get; }
    }

    public interface IEnumColors
    {
        void Reset();
        IColor Next();
    }

    public class RgbColorClass : IRgbColor
    {
        internal int m_intRed, m_intGreen, m_intBlue;

        public int Red { set { m_intRed = value; } }
        public int Green { set { m_intGreen = value; } }
        public int Blue { set { m_intBlue = value; } }
    }

    public class SimpleMarkerSymbolClass : ISimpleMarkerSymbol, ISymbol
    {
        public double Size { set; private get; }
        public IColor Color { set; private get; }
        public bool Outline { set; private get; }
        public IColor OutlineColor { set; private get; }
        public double OutlineSize { set; private get; }
    }

    public class SimpleLineSymbolClass : ISimpleLineSymbol, ISymbol
    {
        public esriSimpleLineStyle Style { set; private get; }
        public double Width { set; private get; }
        public IColor Color { set; private get; }
    }

    /// <summary>Colours spread evenly from FromColor to ToColor (in RGB).</summary>
    public class AlgorithmicColorRampClass : IAlgorithmicColorRamp
    {
        private RgbColorClass m_from = new RgbColorClass(), m_to = new RgbColorClass();
        private int m_intSize;
        private readonly EnumColors m_colors = new EnumColors();

        /// <summary>
        /// Algorithm is stored but never read: CreateRamp blends linearly in RGB, unlike
        /// ArcObjects, which blends in the colour space the algorithm names, such as CIE Lab. For
        /// example, a 3-colour ramp from (0,0,0) to (255,0,0) gives a middle colour of (128,0,0),
        /// since 127.5 rounds to even.
        /// </summary>
        public esriColorRampAlgorithm Algorithm { set; private get; }
        public IColor FromColor { set { m_from = (RgbColorClass)value; } }
        public IColor ToColor { set { m_to = (RgbColorClass)value; } }
        public int Size { set { m_intSize = value; } }
        public IEnumColors Colors { get { return m_colors; } }

        public void CreateRamp(out bool ok)
        {
            m_colors.m_colors.Clear();
            for (int i = 0; i < m_intSize; i++)
            {
                double t = m_intSize > 1 ? (double)i / (m_intSize - 1) : 0;
                m_colors.m_colors.Add(new RgbColorClass
                {
                    Red = (int)Math.Round(m_from.m_intRed + t * (m_to.m_intRed - m_from.m_intRed)),
                    Green = (int)Math.Round(m_from.m_intGreen + t * (m_to.m_intGreen - m_from.m_intGreen)),
                    Blue = (int)Math.Round(m_from.m_intBlue + t * (m_to.m_intBlue - m_from.m_intBlue))
                });
            }
            ok = true;
        }
    }

    /// <summary>Random colours, the same sequence each run.</summary>
    public class RandomColorRampClass : IRandomColorRamp
    {
        private int m_intSize;
        private readonly EnumColors m_colors = new EnumColors();

        public int Size { set { m_intSize = value; } }
        public IEnumColors Colors { get { return m_colors; } }

        /// <summary>
        /// Colours are drawn from the whole 0–255 range of each channel with a fixed seed, whereas
        /// ArcObjects' random ramp draws within its hue, saturation and value ranges.
        /// </summary>
        public void CreateRamp(out bool ok)
        {
            Random rnd = new Random(0);
            m_colors.m_colors.Clear();
            for (int i = 0; i < m_intSize; i++)
                m_colors.m_colors.Add(new RgbColorClass { Red = rnd.Next(256), Green = rnd.Next(256), Blue = rnd.Next(256) });
            ok = true;
        }
    }

    internal sealed class EnumColors : IEnumColors
    {
        internal readonly List<IColor> m_colors = new List<IColor>();
        private int m_intNext;

        public void Reset() { m_intNext = 0; }
        public IColor Next() { return m_intNext < m_colors.Count ? m_colors[m_intNext++] : null; }
    }
}
