/*
 * A ScriptableObject asset holding an int field, an int-taking UnityEvent and an empty method.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "JaltaRen/Rewards/Create Game Effect")]
public class DataGameEffect : ScriptableObject
{
    public int wwww;

    public UnityEngine.Events.UnityEvent<int> usuck;

    void ApplyGameEffect()
    {
    }
}
