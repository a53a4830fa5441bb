/*
 * Loads an asset of type T from a Resources path through a generic wrapper.
 */
using UnityEngine;

/// <summary>
/// 资源加载
/// </summary>
public static class AssetManager
{
    public static T LoadAssetsFormResource<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
