/// <summary>
/// Enum of four members, valued zero to three in order.
/// </summary>
public enum AssortedThings
{
    logSpawn, logHalfSpawn, logQuaSpawn, waterBall001
}
