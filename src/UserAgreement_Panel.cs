/*
 * Sets up a user agreement panel by walking its transform tree once at start. Named nodes are
 * cached into fields, and every node that has a Button gets a click handler that routes by the
 * node's name. The three tab buttons each show one child under Content. The confirm button records
 * acceptance in SaveData and hides the panel, and the other close buttons only hide it. Everything
 * is matched by GameObject name, so renaming a scene node disconnects it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UserAgreement_Panel : MonoBehaviour
{
    public Action action = delegate { };
    Text text1;
    Text text2;
    Text text3;
    Image ShowImg;

    Transform Content;

    ShowText showText = null;

    GameObject yes;
    GameObject no;

    private delegate void ShowText(string str);

    void Start()
    {
        Init(transform);
    }

    /// <summary>
    /// Recursive depth-first walk that caches and wires each node before its children, so every
    /// descendant at any depth is visited once per call.
    /// </summary>
    public void Init(Transform tf)
    {
        GetNodeComponent(tf.name, tf.gameObject);

        Button btn = tf.GetComponent<Button>();

        if (btn != null)
        {
            btn.onClick.AddListener(() =>
            {
                OnButtonClick(btn.gameObject);
            });
        }

        for (int i = 0; i < tf.childCount; i++)
        {
            Init(tf.GetChild(i));
        }
    }

    void SetActive(GameObject obj, bool onOff)
    {
        obj.SetActive(onOff);
    }

    /// <summary>
    /// Names not listed are ignored; if two nodes share a listed name, the one visited later wins.
    /// </summary>
    void GetNodeComponent(string name, GameObject obj)
    {
        switch (name)
        {
            case "Text1":
                text1 = obj.GetComponent<Text>();
                break;
            case "Text2":
                text2 = obj.GetComponent<Text>();
                break;
            case "Text3":
                text3 = obj.GetComponent<Text>();
                break;
            case "ShowImg":
                ShowImg = obj.GetComponent<Image>();
                break;
            case "Content":
                Content = obj.transform;
                break;
            case "YBtn":
                yes = obj;
                break;
            case "NBtn":
                no = obj;
                break;
            default:
                break;
        }
    }


    void OnButtonClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Btn1":
                // Passes the Text node's GameObject name, so the child under Content to show must
                // carry that same name.
                TextPanel(text1.name);
                break;
            case "Btn2":
                TextPanel(text2.name);
                break;
            case "Btn3":
                TextPanel(text3.name);
                break;
            case "YBtn":
                // IsOne is read before it is set below, so ShowImg is hidden and the yes/no
                // buttons stay active only while acceptance has not yet been recorded.
                SetActive(ShowImg.gameObject, SaveData.Instance.IsOne);
                SetActive(yes, !SaveData.Instance.IsOne);
                SetActive(no, !SaveData.Instance.IsOne);
                SaveData.Instance.IsOne = true;

                gameObject.SetActive(false);
                break;
            case "NBtn":
            case "ShowImg":
            case "Back":
                gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shows the child of Content named str and hides all the others; if no child matches, all are
    /// hidden.
    /// </summary>
    void TextPanel(string str)
    {
        for (int i = 0; i < Content.childCount; i++)
        {
            if (str == Content.GetChild(i).name)
                Content.GetChild(i).gameObject.SetActive(true);
            else
                Content.GetChild(i).gameObject.SetActive(false);
        }
    }
}
