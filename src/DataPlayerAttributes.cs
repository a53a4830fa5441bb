/*
 * A player profile asset with an id, title, photo number and rank, which start as 0, empty, 1 and
 * 0; the two methods overwrite photo and title.
 */
using UnityEngine;

public class DataPlayerAttributes : ScriptableObject
{
    public uint id;
    public string title;
    public int photo;
    public uint rank;

    public DataPlayerAttributes()
    {
        id = 0;
        title = "";
        photo = 1;
        rank = 0;
    }

    public void ChangeProfilePhoto(int photo)
    {
        this.photo = photo;
    }

    public void ChangePlayerName(string name)
    {
        title = name;
    }

}
