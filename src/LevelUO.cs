/// <summary>
/// Plain holder of a level file name and two flags that default to true.
/// </summary>
public class LevelUO
{
    public bool Check = true;

    public bool isResources = true;

    public string levelFile = string.Empty;
   
}
