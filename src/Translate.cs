/*
 * Applies one language's UI strings from the rows in TranslatedText.translatedText. Each row is
 * split on ';' into an object path and one text per language. translate picks the column for the
 * given index and hands the path and text to change through the objectpath and content fields.
 * change routes by path form to a scene object, to a prefab asset loaded from Resources, or to
 * both a prefab's child and its copy under the scene's Canvas. It then sets the Text component if
 * there is one.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// 普通类：Instance用new创建（MonoBehaviour不能new）
public class Translate {
    public static Translate Instance = new Translate();

    private string csvpath;
    private StreamWriter sw;
    GameObject root;

    private string content;
    private string objectpath;

    public Translate()
    {
        csvpath = Application.dataPath + "/StreamingAssets/ViewData.txt";
    }

    public void translate(int index)
    {
        // 每次按当前场景找Canvas（场景换过后旧的已销毁）
        root = GameObject.Find("Canvas");

        for (int j = 0; j < TranslatedText.translatedText.Length; j++)
        {
            string[] columns = TranslatedText.translatedText[j].Split(';');
            objectpath = columns[0];
            // Index 0 reads column 1, since column 0 is the path; a row with too few columns
            // throws here, outside any catch.
            content = columns[index + 1];
            change();
        }
    }

    private void change()
    {
        GameObject target;
        if (objectpath.Contains("Prefabs/"))
        {
            if (objectpath.Contains("+"))
            {
                // Paths containing /Name are left unchanged.
                if (objectpath.Contains("/Name"))
                {
                    return;
                }
                // Each lookup sits in its own empty catch, so a missing object (a null lookup,
                // then a NullReferenceException) skips only that target.
                try
                {
                    target = find(objectpath);
                    if (target.GetComponent<Text>())
                        target.GetComponent<Text>().text = content;
                }
                catch
                { }
                try
                {
                    target = findPrefabInHierarchy(objectpath);
                    if (target.GetComponent<Text>())
                        target.GetComponent<Text>().text = content;
                }
                catch
                { }
            }
            else
            {
                try
                {
                    // This changes the loaded prefab asset itself, so instances created from it
                    // afterwards start with the new text.
                    target = Resources.Load< GameObject >( objectpath );
                    if (target.GetComponent<Text>())
                        target.GetComponent<Text>().text = content;
                }
                catch
                { }
            }
        }
        else
        {
            try
            {
                target = GameObject.Find(objectpath);
                if (target.GetComponent<Text>())
                    target.GetComponent<Text>().text = content;
            }
            catch
            { }
        }
    }

    private GameObject find(string path)
    {
        if (path.Contains("+"))
        {
            string[] divide = path.Split('+');
            string PrefabPath = divide[0];
            string ObjectPath = divide[1];
            return Resources.Load<GameObject>(PrefabPath).transform.Find(ObjectPath).gameObject;
        }
        return null;
    }

    private GameObject findPrefabInHierarchy(string path)
    {
        string[] divide = path.Split('+');
        string PrefabPath = divide[0];
        string ObjectPath = divide[1];

        string[] names = PrefabPath.Split('/');
        PrefabPath = names[names.Length - 1];
        // The last segment of the prefab path names a direct child of Canvas. For example,
        // "Prefabs/UI/Shop+Title/Text" looks up Shop, then Title/Text under it. root must already
        // be set by translate.
        return root.transform.Find(PrefabPath).gameObject.transform.Find(ObjectPath).gameObject;
    }
}
