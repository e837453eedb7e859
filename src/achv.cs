/// <summary>
/// An enum with none at zero followed by 23 named values, numbered in order.
/// </summary>
public enum achv
{
    none,
    lammitin1, lammitin2, mansikka, paleltuu, poistuis,
    loylyt, vihdo,
    metsuri, metsakato, pilkkoja, oksa, latva,
    kivaari, kovis,
    karhu, karhu25, friendlyfire,
    murder, serial, lure,
    shroom, juoma, pommi
}
