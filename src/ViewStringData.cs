/*
 * Localized view text keyed by TagNo; Copy creates a new object that shares the same ViewString
 * array.
 */
using System;

public class ViewStringData : DataModel
{
    public int TagNo { get; set; }
    public String[] ViewString { get; set; }

    public ViewStringData()
    {
    }

    public override T Copy<T>()
    {
        return new ViewStringData {TagNo = TagNo, ViewString = ViewString} as T;
    }
}
