/// <summary>
/// Two values: en at zero and fi at one.
/// </summary>
public enum lang
{
    en, fi
}
