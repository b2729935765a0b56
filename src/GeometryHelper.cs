using System;
using System.Drawing;

namespace PetriNetBase
{
    public static class GeometryHelper
    {
        /// <summary>
        /// Vypočítá vzdálenost 2 bodů v rovině
        /// </summary>
        /// <param name="A">Prvý bod</param>
        /// <param name="B">Druhý bod</param>
        /// <returns>Euklidovská vzdálenost</returns>
        public static double Distance(Point A, Point B)
        {
            // Integer arithmetic before Sqrt; coordinate differences above about 46340 make a
            // square overflow int.
            return Math.Sqrt((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y));
        }

        /// <summary>
        /// Vypočítá střed úsečky v rovině
        /// </summary>
        /// <param name="A">Prvý bod</param>
        /// <param name="B">Druhý bod</param>
        /// <returns>Střed úsečky mezi A a B</returns>
        public static PointF HalfOfSection(PointF A, PointF B)
        {
            // Example: (0,0) and (3,5) give (1.5,2.5).
            return new PointF((A.X + B.X)/2, (A.Y + B.Y)/2);
        }

        // GetDot - Odporucena Dot metoda

        /// <summary>
        /// Vypočítá skalární součin mezi vektory (A, B) a (B, C)
        /// </summary>
        /// <param name="A">Prvý bod první úsečky</param>
        /// <param name="B">Druhý bod první úsečky</param>
        /// <param name="C">Druhý bod druhé úsečky</param>
        /// <returns>Skalární součin mezi vektory (A, B) a (B, C)</returns>
        private static int Dot(Point A, Point B, Point C)
        {
            Point AB, BC;
            AB = new Point();
            BC = new Point();
            AB.X = B.X - A.X;
            AB.Y = B.Y - A.Y;
            BC.X = C.X - B.X;
            BC.Y = C.Y - B.Y;
            // A positive value means C lies beyond B when seen from A, so B is the nearest point
            // of segment AB.
            return (AB.X * BC.X + AB.Y * BC.Y);
        }

        // Cross - Cross Product

        /// <summary>
        /// Vypočítá vektorový součin vektorů (A, B) a (A, C)
        /// </summary>
        /// <param name="A">Prvý bod první úsečky</param>
        /// <param name="B">Druhý bod první úsečky</param>
        /// <param name="C">Druhý bod druhé úsečky</param>
        /// <returns>Vektorový součin vektorů (A, B) a (A, C)</returns>
        private static int Cross(Point A, Point B, Point C)
        {
            Point AB, AC;
            AB = new Point();
            AC = new Point();
            AB.X = B.X - A.X;
            AB.Y = B.Y - A.Y;
            AC.X = C.X - A.X;
            AC.Y = C.Y - A.Y;
            // Twice the signed area of triangle ABC; divided by |AB| it gives C's distance from
            // the infinite line.
            return (AB.X * AC.Y - AB.Y * AC.X);
        }

        // DistancePointLine - Distance between a point and a line

        /// <summary>
        /// Vypočítá vzdálenost mezi bodem C a úsečkou (A, B)
        /// </summary>
        /// <param name="A">Prvý bod první úsečky</param>
        /// <param name="B">Druhý bod první úsečky</param>
        /// <param name="C">Bod od, ktorého meri vzdialenost k úsečce (A, B)</param>
        /// <returns>Vzdialenosť medzi bodom C a úsečkou (A, B)</returns>
        public static double LinePointDistance(Point A, Point B, Point C)
        {
            // A zero-length segment would divide by zero below, so it is treated as a point.
            if (A == B)
                return Distance(A, C);
            // Example: A=(0,0), B=(10,0), C=(5,3) gives Cross 30 over length 10, so 3; both Dot
            // tests fail, so 3 is returned.
            double dist = Cross(A, B, C) / Distance(A, B);
            if (Dot(A, B, C) > 0)
            {
                return Distance(B, C);
            }
            if (Dot(B, A, C) > 0)
            {
                return Distance(A, C);
            }
            return Math.Abs(dist);
        }

        // Intersection - Intersection point of two lines

        /// <summary>
        /// Vráťí bod intersekcie úsečky medzi (p1, p2) a (p3, p4) alebo (Int32.MaxValue, Int32.MaxValue) ak nenastala intersekcia (pozn. (-Int32.MaxValue, -Int32.MaxValue) neošetruje)
        /// </summary>
        /// <param name="p1">Prvý bod prvej úsečky</param>
        /// <param name="p2">Druhý bod prvej úsečky</param>
        /// <param name="p3">Prvý bod druhej úsečky</param>
        /// <param name="p4">Druhý bod druhej úsečky</param>
        /// <returns>Bod intersekcie úsečky medzi (p1, p2) a (p3, p4) alebo (Int32.MaxValue, Int32.MaxValue) ak nenastala intersekcia</returns>
        public static Point Intersection(Point p1, Point p2, Point p3, Point p4)
        {
            // Int32.MaxValue in both coordinates is the "no intersection" result for parallel
            // lines or a crossing outside p1-p2.
            Point res = new Point(Int32.MaxValue, Int32.MaxValue);            
            
            int A1 = p2.Y - p1.Y;
            int B1 = p1.X - p2.X;
            int C1 = A1 * p1.X + B1 * p1.Y;

            int A2 = p4.Y - p3.Y;
            int B2 = p3.X - p4.X;
            int C2 = A2 * p3.X + B2 * p3.Y;

            // Zero means the lines are parallel or the same line; that case returns no
            // intersection.
            double det = A1 * B2 - A2 * B1;
            if (det != 0)
            {
                double x = (B2 * C1 - B1 * C2) / det;
                double y = (A1 * C2 - A2 * C1) / det;
                
                // Only the bounding box of the first segment p1-p2 is checked, so the point may
                // still lie outside p3-p4.
                if ((Math.Min(p1.X, p2.X) <= x && x <= Math.Max(p1.X, p2.X)) && ((Math.Min(p1.Y, p2.Y) <= y && y <= Math.Max(p1.Y, p2.Y))))
                {
                    res.X = (int)Math.Round(x);
                    res.Y = (int)Math.Round(y);
                }
            }
            return res;
        }
    }
}
