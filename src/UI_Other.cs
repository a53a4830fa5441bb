/*
 * Component whose lifecycle methods and GoWeiBo handler are all empty.
 */
using UnityEngine;

public class UI_Other : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void GoWeiBo()
    {

    }
}
