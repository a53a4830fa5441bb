/*
 * CreateObject reuses the most recently pooled instance of a prefab, or instantiates a new one and
 * remembers which prefab it came from. CloseGameObjectDelay deactivates an object after a delay
 * and files it back under that prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预制体回收和复用物体
/// </summary>
public class GameObjectPool : MonoSingleton<GameObjectPool>
{
    // 回收的物体（按预制体分组）
    Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();
    // 物体对应的预制体
    Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public GameObject CreateObject(GameObject prefab, Transform parent)
    {
        List<GameObject> list;
        if (pool.TryGetValue(prefab, out list) && list.Count > 0)
        {
            // Taking from the end means removal does not shift the rest of the list.
            GameObject go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            go.transform.SetParent(parent);
            go.SetActive(true);
            return go;
        }
        GameObject obj = Instantiate(prefab, parent);
        prefabOf[obj] = prefab;
        return obj;
    }

    public void CloseGameObjectDelay(GameObject go, float delay)
    {
        StartCoroutine(CloseAsync(go, delay));
    }

    IEnumerator CloseAsync(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(false);
        // go must have come from CreateObject, or prefabOf has no entry for it and the lookup
        // throws.
        if (!pool.ContainsKey(prefabOf[go]))
        {
            pool.Add(prefabOf[go], new List<GameObject>());
        }
        pool[prefabOf[go]].Add(go);
    }
}
