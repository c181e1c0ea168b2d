using System;
using System.Collections.Generic;
using System.Drawing;

namespace BELMETO.Models
{
    /// <summary>
    /// Turns a point's 16-bit intensity into a colour. Intensities from MinIntensity to
    /// MaxIntensity run along a ramp of colour pairs (IntensityColorList); each pair is one
    /// gradient step. OutOfRangeMode says what the callers do with intensities outside the range:
    /// 0 keeps the point's own RGB, 1 clamps to the first or last ramp colour, 2 drops the point.
    /// </summary>
    public class IntensityConverter
    {
        /// <summary>Number of colours in the settings palette that GenerateColorIndices picks from.</summary>
        private const int PaletteSize = 6;

        public int MinIntensity { get; set; }

        public int MaxIntensity { get; set; } = 65535;

        public int OutOfRangeMode { get; set; }

        /// <summary>The ramp: one (from, to) colour pair per gradient step.</summary>
        public List<(Color, Color)> IntensityColorList { get; set; } = new List<(Color, Color)>();

        /// <summary>Width of one gradient step in intensity units, set by GenerateIntensityFraction.</summary>
        private double fraction = 65535.0;

        /// <summary>Number of gradient steps the range is split into, set by GenerateIntensityFraction.</summary>
        private int steps = 1;

        /// <summary>
        /// Picks count palette positions spread evenly from the first to the last palette colour,
        /// e.g. 2 gives 0 and 5, 4 gives 0, 2, 3, 5.
        /// </summary>
        public List<int> GenerateColorIndices(int count)
        {
            var indices = new List<int>();
            if (count <= 0)
            {
                return indices;
            }
            if (count == 1)
            {
                indices.Add(0);
                return indices;
            }
            for (int i = 0; i < count; i++)
            {
                indices.Add((int)Math.Round(i * (PaletteSize - 1) / (double)(count - 1), MidpointRounding.AwayFromZero));
            }
            return indices;
        }

        /// <summary>
        /// One colour pair per index: each runs from its own colour to the next index's colour;
        /// the last pair holds its colour flat. An index past the end of colors uses the last one.
        /// </summary>
        public List<(Color, Color)> GenerateColorList(List<int> colorIndices, List<Color> colors)
        {
            var list = new List<(Color, Color)>();
            if (colorIndices == null || colors == null || colors.Count == 0)
            {
                return list;
            }
            for (int i = 0; i < colorIndices.Count; i++)
            {
                Color from = colors[Math.Min(colorIndices[i], colors.Count - 1)];
                Color to = i + 1 < colorIndices.Count ? colors[Math.Min(colorIndices[i + 1], colors.Count - 1)] : from;
                list.Add((from, to));
            }
            return list;
        }

        /// <summary>
        /// Splits the intensity range over the ramp's gradient steps (all pairs but the flat last
        /// one). Call after the range and IntensityColorList are set.
        /// </summary>
        public void GenerateIntensityFraction()
        {
            int count = IntensityColorList == null ? 0 : IntensityColorList.Count;
            steps = Math.Max(1, count - 1);
            fraction = Math.Max(1.0, MaxIntensity - MinIntensity) / steps;
        }

        /// <summary>
        /// The ramp colour of an intensity inside the range (values outside are clamped to the ends).
        /// </summary>
        public void GetIntensityColor(ushort intensity, ref int r, ref int g, ref int b)
        {
            if (IntensityColorList == null || IntensityColorList.Count == 0)
            {
                r = g = b = 0;
                return;
            }
            double position = (intensity - MinIntensity) / fraction;
            if (position <= 0)
            {
                SetColor(IntensityColorList[0].Item1, ref r, ref g, ref b);
                return;
            }
            if (position >= steps)
            {
                var last = IntensityColorList[Math.Min(steps, IntensityColorList.Count) - 1];
                SetColor(last.Item2, ref r, ref g, ref b);
                return;
            }
            int step = (int)position;
            double t = position - step;
            var pair = IntensityColorList[Math.Min(step, IntensityColorList.Count - 1)];
            r = (int)Math.Round(pair.Item1.R + (pair.Item2.R - pair.Item1.R) * t);
            g = (int)Math.Round(pair.Item1.G + (pair.Item2.G - pair.Item1.G) * t);
            b = (int)Math.Round(pair.Item1.B + (pair.Item2.B - pair.Item1.B) * t);
        }

        public IntensityConverter Copy()
        {
            var copy = new IntensityConverter
            {
                MinIntensity = MinIntensity,
                MaxIntensity = MaxIntensity,
                OutOfRangeMode = OutOfRangeMode,
                IntensityColorList = IntensityColorList == null ? null : new List<(Color, Color)>(IntensityColorList)
            };
            copy.fraction = fraction;
            copy.steps = steps;
            return copy;
        }

        private static void SetColor(Color c, ref int r, ref int g, ref int b)
        {
            r = c.R;
            g = c.G;
            b = c.B;
        }
    }
}
