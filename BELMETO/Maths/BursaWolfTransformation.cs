using System;
using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Seven-parameter (Bursa-Wolf) similarity transformation fitted by least squares to control
    /// points: To = T + s * R * From, with R = Rz(kappa) * Ry(phi) * Rx(omega). Used by TBM control
    /// to take machine (arbitrary) coordinates onto site (control) coordinates. The rotation is
    /// solved in closed form (Horn's unit quaternion), so large rotations such as the machine's
    /// heading are recovered as well as small ones.
    /// </summary>
    public class BursaWolfTransformation
    {
        private readonly List<double[]> fromPoints = new List<double[]>();
        private readonly List<double[]> toPoints = new List<double[]>();
        private double[,] rotation = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
        private double scale = 1.0;
        private double tx, ty, tz;
        private double omega, phi, kappa;

        /// <summary>Adds one control point: its coordinates in the source system and in the target system.</summary>
        public void AddControlPoint(double fromX, double fromY, double fromZ, double toX, double toY, double toZ)
        {
            fromPoints.Add(new[] { fromX, fromY, fromZ });
            toPoints.Add(new[] { toX, toY, toZ });
        }

        /// <summary>
        /// Fits the parameters to the control points added so far. No point leaves the identity;
        /// one point gives a shift only; two points leave the turn about the line through them
        /// undetermined (the smallest one is taken); three or more not in a line fix all seven.
        /// </summary>
        public void InitialiseTransformation()
        {
            rotation = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            scale = 1.0;
            tx = ty = tz = 0.0;
            int n = fromPoints.Count;
            if (n == 0)
            {
                SetAngles();
                return;
            }

            double[] ca = new double[3];
            double[] cb = new double[3];
            for (int i = 0; i < n; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    ca[k] += fromPoints[i][k] / n;
                    cb[k] += toPoints[i][k] / n;
                }
            }

            if (n >= 2)
            {
                // Cross-covariance S[j,k] = sum of a_j * b_k over the centred points.
                double[,] s = new double[3, 3];
                double sumA2 = 0.0;
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        double a = fromPoints[i][j] - ca[j];
                        sumA2 += a * a;
                        for (int k = 0; k < 3; k++)
                        {
                            s[j, k] += a * (toPoints[i][k] - cb[k]);
                        }
                    }
                }

                if (sumA2 > 0.0)
                {
                    double sxx = s[0, 0], sxy = s[0, 1], sxz = s[0, 2];
                    double syx = s[1, 0], syy = s[1, 1], syz = s[1, 2];
                    double szx = s[2, 0], szy = s[2, 1], szz = s[2, 2];
                    double[,] nMat =
                    {
                        { sxx + syy + szz, syz - szy, szx - sxz, sxy - syx },
                        { syz - szy, sxx - syy - szz, sxy + syx, szx + sxz },
                        { szx - sxz, sxy + syx, -sxx + syy - szz, syz + szy },
                        { sxy - syx, szx + sxz, syz + szy, -sxx - syy + szz }
                    };
                    double[] q = LargestEigenvector(nMat);
                    rotation = QuaternionToMatrix(q[0], q[1], q[2], q[3]);

                    // Least-squares scale for this rotation: sum(b . R a) / sum(|a|^2).
                    double num = 0.0;
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            num += rotation[k, j] * s[j, k];
                        }
                    }
                    scale = num / sumA2;
                }
            }

            tx = cb[0] - scale * (rotation[0, 0] * ca[0] + rotation[0, 1] * ca[1] + rotation[0, 2] * ca[2]);
            ty = cb[1] - scale * (rotation[1, 0] * ca[0] + rotation[1, 1] * ca[1] + rotation[1, 2] * ca[2]);
            tz = cb[2] - scale * (rotation[2, 0] * ca[0] + rotation[2, 1] * ca[1] + rotation[2, 2] * ca[2]);
            SetAngles();
        }

        private void SetAngles()
        {
            phi = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -rotation[2, 0])));
            omega = Math.Atan2(rotation[2, 1], rotation[2, 2]);
            kappa = Math.Atan2(rotation[1, 0], rotation[0, 0]);
        }

        /// <summary>Takes a point from the source system into the target system.</summary>
        public void TransformCoordinate(double x, double y, double z, ref double newX, ref double newY, ref double newZ)
        {
            newX = tx + scale * (rotation[0, 0] * x + rotation[0, 1] * y + rotation[0, 2] * z);
            newY = ty + scale * (rotation[1, 0] * x + rotation[1, 1] * y + rotation[1, 2] * z);
            newZ = tz + scale * (rotation[2, 0] * x + rotation[2, 1] * y + rotation[2, 2] * z);
        }

        /// <summary>
        /// Residual of control point index after the fit: its target coordinates less its
        /// transformed source coordinates. Null for an index that was not added.
        /// </summary>
        public DTMPoint GetControlResidual(int index)
        {
            if (index < 0 || index >= fromPoints.Count)
            {
                return null;
            }
            double x = 0, y = 0, z = 0;
            TransformCoordinate(fromPoints[index][0], fromPoints[index][1], fromPoints[index][2], ref x, ref y, ref z);
            return new DTMPoint(toPoints[index][0] - x, toPoints[index][1] - y, toPoints[index][2] - z);
        }

        /// <summary>Rotation about the X axis, radians.</summary>
        public double ResultOmega()
        {
            return omega;
        }

        /// <summary>Rotation about the Y axis, radians.</summary>
        public double ResultPhi()
        {
            return phi;
        }

        /// <summary>Rotation about the Z axis, radians.</summary>
        public double ResultKappa()
        {
            return kappa;
        }

        /// <summary>Scale factor (1 is no change of scale).</summary>
        public double ResultScale()
        {
            return scale;
        }

        public double ResultTranslationX()
        {
            return tx;
        }

        public double ResultTranslationY()
        {
            return ty;
        }

        public double ResultTranslationZ()
        {
            return tz;
        }

        /// <summary>Pitch in mm per m: omega x 1000.</summary>
        public double ResultPitch
        {
            get { return omega * 1000.0; }
        }

        /// <summary>Roll in mm per m: phi x 1000.</summary>
        public double ResultRoll
        {
            get { return phi * 1000.0; }
        }

        /// <summary>Yaw in mm per m: kappa x 1000.</summary>
        public double ResultYaw
        {
            get { return kappa * 1000.0; }
        }

        private static double[,] QuaternionToMatrix(double q0, double qx, double qy, double qz)
        {
            return new double[,]
            {
                { q0 * q0 + qx * qx - qy * qy - qz * qz, 2 * (qx * qy - q0 * qz), 2 * (qx * qz + q0 * qy) },
                { 2 * (qy * qx + q0 * qz), q0 * q0 - qx * qx + qy * qy - qz * qz, 2 * (qy * qz - q0 * qx) },
                { 2 * (qz * qx - q0 * qy), 2 * (qz * qy + q0 * qx), q0 * q0 - qx * qx - qy * qy + qz * qz }
            };
        }

        /// <summary>Unit eigenvector of the largest eigenvalue of a symmetric 4x4 matrix (Jacobi rotations).</summary>
        private static double[] LargestEigenvector(double[,] matrix)
        {
            const int n = 4;
            double[,] a = (double[,])matrix.Clone();
            double[,] v = new double[n, n];
            for (int i = 0; i < n; i++)
            {
                v[i, i] = 1.0;
            }
            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0.0;
                for (int p = 0; p < n; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        off += a[p, q] * a[p, q];
                    }
                }
                if (off < 1e-30)
                {
                    break;
                }
                for (int p = 0; p < n; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300)
                        {
                            continue;
                        }
                        double theta = (a[q, q] - a[p, p]) / (2.0 * a[p, q]);
                        double t = Math.Sign(theta == 0.0 ? 1.0 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1.0));
                        double c = 1.0 / Math.Sqrt(t * t + 1.0);
                        double s = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p];
                            double akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k];
                            double aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = v[k, p];
                            double vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
                }
            }
            int best = 0;
            for (int i = 1; i < n; i++)
            {
                if (a[i, i] > a[best, best])
                {
                    best = i;
                }
            }
            double[] result = { v[0, best], v[1, best], v[2, best], v[3, best] };
            double norm = Math.Sqrt(result[0] * result[0] + result[1] * result[1] + result[2] * result[2] + result[3] * result[3]);
            for (int i = 0; i < n; i++)
            {
                result[i] /= norm;
            }
            return result;
        }
    }
}
