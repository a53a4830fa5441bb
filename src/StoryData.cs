/*
 * Story entry holding an index, a level and jagged arrays of lines and options; Copy shares the
 * same arrays.
 */
using System;

public class StoryData : DataModel
{
    public int Index { get; set; }
    public int Level { get; set; }
    public String[][] Lines { get; set; }
    public String[][] Options { get; set; }

    public StoryData()
    {
        Index = 1;
        Level = 0;
    }

    public override T Copy<T>()
    {
        return new StoryData {Index = Index, Level = Level, Lines = Lines, Options = Options} as T;
    }
}
