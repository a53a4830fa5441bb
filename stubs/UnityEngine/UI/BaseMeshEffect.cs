// Stand-in for UnityEngine.UI.BaseMeshEffect (Unity UI): base of the components that change a UI mesh.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
