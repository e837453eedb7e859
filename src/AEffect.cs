/// <summary>
/// An empty enum: values come only from integer casts, defaulting to zero.
/// </summary>
public enum AEffect
{
}
