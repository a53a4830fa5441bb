// Stand-in for DragonBones.UnityArmatureComponent (DragonBones Unity runtime): only the type; src declares a field of it and never calls it.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
    }
}
