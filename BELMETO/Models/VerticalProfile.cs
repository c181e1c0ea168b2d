using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// The level profile of an alignment: intersection points joined by straight grades, with a
    /// parabolic vertical curve centred on each point that has a curve length. Beyond the first
    /// and last points the end grades run on. With no points the level is 0 everywhere.
    /// </summary>
    public class VerticalProfile
    {
        public List<VerticalElement> Elements { get; set; } = new List<VerticalElement>();

        /// <summary>Adds an intersection point, keeping the points in chainage order.</summary>
        public void AddPoint(double chainage, double level, double curveLength)
        {
            Elements.Add(new VerticalElement { Chainage = chainage, Level = level, CurveLength = Math.Max(0.0, curveLength) });
            Elements = Elements.OrderBy(e => e.Chainage).ToList();
        }

        /// <summary>Level of the design profile at a chainage.</summary>
        public double GradeLevel(double chainage)
        {
            return GradeLevel(chainage, out double grade);
        }

        /// <summary>Level at a chainage, and the grade there (rise over run, positive uphill).</summary>
        public double GradeLevel(double chainage, out double grade)
        {
            grade = 0.0;
            int n = Elements.Count;
            if (n == 0)
            {
                return 0.0;
            }
            if (n == 1)
            {
                return Elements[0].Level;
            }

            // Vertical curves take precedence over the straight grades they replace.
            for (int j = 1; j < n - 1; j++)
            {
                VerticalElement ip = Elements[j];
                if (ip.CurveLength <= 0.0)
                {
                    continue;
                }
                double half = ip.CurveLength / 2.0;
                if (chainage >= ip.Chainage - half && chainage <= ip.Chainage + half)
                {
                    double gIn = GradeBetween(j - 1, j);
                    double gOut = GradeBetween(j, j + 1);
                    double x = chainage - (ip.Chainage - half);
                    double startLevel = ip.Level - gIn * half;
                    grade = gIn + (gOut - gIn) * x / ip.CurveLength;
                    return startLevel + gIn * x + (gOut - gIn) * x * x / (2.0 * ip.CurveLength);
                }
            }

            int i = 0;
            while (i < n - 2 && chainage > Elements[i + 1].Chainage)
            {
                i++;
            }
            grade = GradeBetween(i, i + 1);
            return Elements[i].Level + grade * (chainage - Elements[i].Chainage);
        }

        private double GradeBetween(int a, int b)
        {
            double run = Elements[b].Chainage - Elements[a].Chainage;
            return run == 0.0 ? 0.0 : (Elements[b].Level - Elements[a].Level) / run;
        }

        /// <summary>
        /// Length measured along the sloping profile from the first point to the chainage
        /// (negative before it). Equals the chainage difference on a level profile.
        /// </summary>
        public double VerticalLengthAtChainage(double chainage)
        {
            if (Elements.Count == 0)
            {
                return chainage;
            }
            double start = Elements[0].Chainage;
            if (chainage == start)
            {
                return 0.0;
            }
            double sign = chainage > start ? 1.0 : -1.0;
            double a = Math.Min(start, chainage);
            double b = Math.Max(start, chainage);
            // Simpson's rule over steps of at most half a metre.
            int steps = Math.Max(2, (int)Math.Ceiling((b - a) / 0.5));
            if (steps % 2 == 1)
            {
                steps++;
            }
            double h = (b - a) / steps;
            double sum = SlopeFactor(a) + SlopeFactor(b);
            for (int k = 1; k < steps; k++)
            {
                sum += SlopeFactor(a + k * h) * (k % 2 == 1 ? 4.0 : 2.0);
            }
            return sign * sum * h / 3.0;
        }

        private double SlopeFactor(double chainage)
        {
            GradeLevel(chainage, out double grade);
            return Math.Sqrt(1.0 + grade * grade);
        }

        /// <summary>The chainage at which the length along the profile reaches the given value.</summary>
        public double ChainageAtVerticalLength(double length)
        {
            if (Elements.Count == 0)
            {
                return length;
            }
            double start = Elements[0].Chainage;
            double chainage = start + length;
            // Newton steps: the derivative of length with chainage is the slope factor (>= 1).
            for (int k = 0; k < 50; k++)
            {
                double error = VerticalLengthAtChainage(chainage) - length;
                if (Math.Abs(error) < 1e-7)
                {
                    break;
                }
                chainage -= error / SlopeFactor(chainage);
            }
            return chainage;
        }
    }
}
