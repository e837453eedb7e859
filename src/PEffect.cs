/// <summary>
/// A plain enum of seven named values, numbered from zero in the order declared.
/// </summary>
public enum PEffect
{
    blood1, blood2, cubeHit003, cubeHit004, gun1, gun2, loulyPilvi
}
