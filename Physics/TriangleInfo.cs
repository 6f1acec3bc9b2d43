using System.Collections.Generic;
using System.Linq;

namespace Physics
{
    /// <summary>
    /// The triangle lists of a model, each under the name of its mesh, in the order added.
    /// </summary>
    public class TriangleInfo
    {
        private List<string> m_Indexes = new List<string>();
        private Dictionary<string, TriangleList> m_Lists = new Dictionary<string, TriangleList>();

        public string[] Indexes
        {
            get { return m_Indexes.ToArray(); }
        }

        public TriangleList this[string name]
        {
            get { return m_Lists[name]; }
        }

        //! Makes the named entry, or appends the triangles to it when the name is there already.
        public void AddTriangles(string name, Triangle[] triangles)
        {
            if (m_Lists.ContainsKey(name))
            {
                m_Lists[name] = new TriangleList(m_Lists[name].Concat(triangles).ToArray());
                return;
            }
            m_Indexes.Add(name);
            m_Lists[name] = new TriangleList(triangles);
        }

        //! Refreshes the bounds of every entry.
        public void Update()
        {
            foreach (TriangleList list in m_Lists.Values)
                list.Update();
        }
    }
}
