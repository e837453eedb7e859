/// <summary>
/// Two values: use at zero and pick at one.
/// </summary>
public enum notification
{
    use, pick
}
