// Stand-in for the CAD program's geometry API (the host is not available here): points, vectors,
// exact 4x4 matrices, planes, coordinate systems and extents, with the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZwSoft.ZwCAD.Geometry
{
    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin => new Point3d(0, 0, 0);

        public Point3d TransformBy(Matrix3d m) => m.Apply(X, Y, Z, 1).ToPoint();
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object o) => o is Point3d p && p == this;
        public override int GetHashCode() => (X, Y, Z).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Vector3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public Vector3d GetNormal() => this / Length;
        public Vector3d Negate() => -this;
        public Vector3d TransformBy(Matrix3d m) => m.Apply(X, Y, Z, 0).ToVector();
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        /// <summary>Rodrigues' rotation about an axis through the origin.</summary>
        public Vector3d RotateBy(double angle, Vector3d axis)
        {
            var k = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return this * c + k.CrossProduct(this) * s + k * (k.DotProduct(this) * (1 - c));
        }

        /// <summary>Angle from this vector to v, counter-clockwise about the reference axis, in [0, 2π).</summary>
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double angle = Math.Atan2(CrossProduct(v).DotProduct(reference.GetNormal()), DotProduct(v));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator *(Vector3d v, double d) => new Vector3d(v.X * d, v.Y * d, v.Z * d);
        public static Vector3d operator /(Vector3d v, double d) => new Vector3d(v.X / d, v.Y / d, v.Z / d);
    }

    public struct Matrix3d
    {
        readonly double[,] m;
        Matrix3d(double[,] values) { m = values; }
        double this[int r, int c] => m == null ? (r == c ? 1 : 0) : m[r, c];

        public static Matrix3d Identity => FromColumns(Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, Point3d.Origin);

        static Matrix3d FromColumns(Vector3d x, Vector3d y, Vector3d z, Point3d o)
        {
            return new Matrix3d(new double[,] {
                { x.X, y.X, z.X, o.X }, { x.Y, y.Y, z.Y, o.Y }, { x.Z, y.Z, z.Z, o.Z }, { 0, 0, 0, 1 } });
        }

        internal (double X, double Y, double Z, double W) Apply(double x, double y, double z, double w)
        {
            double[] r = new double[4];
            for (int i = 0; i < 4; i++) r[i] = this[i, 0] * x + this[i, 1] * y + this[i, 2] * z + this[i, 3] * w;
            return (r[0], r[1], r[2], r[3]);
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i, j] += a[i, k] * b[k, j];
            return new Matrix3d(r);
        }

        public static Matrix3d Displacement(Vector3d v) => FromColumns(Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, Point3d.Origin + v);

        /// <summary>Point reflection through p.</summary>
        public static Matrix3d Mirroring(Point3d p) =>
            FromColumns(-Vector3d.XAxis, -Vector3d.YAxis, -Vector3d.ZAxis, new Point3d(2 * p.X, 2 * p.Y, 2 * p.Z));

        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromX, Vector3d fromY, Vector3d fromZ,
            Point3d toOrigin, Vector3d toX, Vector3d toY, Vector3d toZ)
        {
            return FromColumns(toX, toY, toZ, toOrigin) * FromColumns(fromX, fromY, fromZ, fromOrigin).Inverse();
        }

        /// <summary>World to the plane through the origin with this normal (arbitrary axis rule).</summary>
        public static Matrix3d WorldToPlane(Vector3d normal)
        {
            var n = normal.GetNormal();
            var ax = OcsXAxis(n);
            return FromColumns(ax, n.CrossProduct(ax).GetNormal(), n, Point3d.Origin).Inverse();
        }

        internal static Vector3d OcsXAxis(Vector3d normal)
        {
            var n = normal.GetNormal();
            return (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? Vector3d.YAxis : Vector3d.ZAxis).CrossProduct(n).GetNormal();
        }

        public CoordinateSystem3d CoordinateSystem3d =>
            new CoordinateSystem3d(new Point3d(this[0, 3], this[1, 3], this[2, 3]), new Vector3d(this[0, 0], this[1, 0], this[2, 0]),
                new Vector3d(this[0, 1], this[1, 1], this[2, 1])) { Zaxis = new Vector3d(this[0, 2], this[1, 2], this[2, 2]) };

        /// <summary>Gauss-Jordan elimination with partial pivoting.</summary>
        public Matrix3d Inverse()
        {
            var a = new double[4, 8];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++) { a[i, j] = this[i, j]; a[i, j + 4] = i == j ? 1 : 0; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                for (int j = 0; j < 8; j++) { var t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    double f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            var inv = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++) inv[i, j] = a[i, j + 4];
            return new Matrix3d(inv);
        }
    }

    static class TupleExtensions
    {
        internal static Point3d ToPoint(this (double X, double Y, double Z, double W) t) => new Point3d(t.X, t.Y, t.Z);
        internal static Vector3d ToVector(this (double X, double Y, double Z, double W) t) => new Vector3d(t.X, t.Y, t.Z);
    }

    public class CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin; Xaxis = xAxis; Yaxis = yAxis; Zaxis = xAxis.CrossProduct(yAxis);
        }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; internal set; }
    }

    public class Plane
    {
        public Plane(Point3d origin, Vector3d normal) { PointOnPlane = origin; Normal = normal; }
        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public class Point3dCollection : List<Point3d> { }

    public class IntegerCollection : List<int> { }
}
