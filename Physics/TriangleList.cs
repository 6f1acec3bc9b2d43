using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Physics
{
    /// <summary>
    /// The triangles of one mesh with their bounds: an axis aligned box, a sphere and a
    /// collision box.
    /// </summary>
    public class TriangleList : IEnumerable<Triangle>
    {
        private Triangle[] m_Triangles;

        public BoundingBox AABB { get; set; }
        public BoundingSphere BSph { get; set; }
        public CollisionBox OBB { get; set; } = new CollisionBox();

        public int Count
        {
            get { return m_Triangles.Length; }
        }

        public TriangleList(Triangle[] triangles)
        {
            m_Triangles = triangles;
        }

        //! Computes the bounds from the triangles' points. An empty list keeps the bounds it has.
        public void Update()
        {
            if (m_Triangles.Length == 0)
                return;

            Vector3[] points = m_Triangles.SelectMany(t => new[] { t.Point1, t.Point2, t.Point3 }).ToArray();
            AABB = BoundingBox.CreateFromPoints(points);
            BSph = BoundingSphere.CreateFromPoints(points);
            OBB.HalfSize = (AABB.Max - AABB.Min) / 2;
        }

        public IEnumerator<Triangle> GetEnumerator()
        {
            return ((IEnumerable<Triangle>)m_Triangles).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
