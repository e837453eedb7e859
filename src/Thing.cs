/// <summary>
/// An enum of four values, numbered zero to three in order.
/// </summary>
public enum Thing
{
    sound, pEffect, aEffect, assorted
}
