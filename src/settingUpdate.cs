/// <summary>
/// Five values, numbered zero to four in the order declared.
/// </summary>
public enum settingUpdate
{
    volume, lang, key, resetAch, resetSet
}
