/// <summary>
/// A serializable struct holding one array of strings.
/// </summary>
[System.Serializable]
public struct StringArray
{
    public string[] s;
}
