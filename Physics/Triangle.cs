using Microsoft.Xna.Framework;

namespace Physics
{
    /// <summary>
    /// One triangle of a mesh, as three points in the model's space.
    /// </summary>
    public class Triangle
    {
        public Vector3 Point1 { get; private set; }
        public Vector3 Point2 { get; private set; }
        public Vector3 Point3 { get; private set; }

        public Triangle(Vector3 point1, Vector3 point2, Vector3 point3)
        {
            Point1 = point1;
            Point2 = point2;
            Point3 = point3;
        }
    }
}
