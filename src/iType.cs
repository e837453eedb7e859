/// <summary>
/// Input commands; PlayerControl.DoInput acts on 12 of these 18 values.
/// </summary>
public enum iType
{
    forward, backward, left, right, jump, croach, shoot, use, pick, drop, lookHor, lookVer, panic, menu, lookUp, lookDown, lookLeft, lookRight
}
