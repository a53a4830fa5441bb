// Stand-in for UnityEngine.UI.VertexHelper (Unity UI): the vertex list that a mesh effect reads and rewrites.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();

        public int currentVertCount
        {
            get { return m_Verts.Count; }
        }

        public void AddVert(UIVertex v)
        {
            m_Verts.Add(v);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = m_Verts[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Verts[i] = vertex;
        }
    }
}
