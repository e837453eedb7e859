/// <summary>
/// ItemManager.anims is indexed by these 15 values, so reordering shifts its entries.
/// </summary>
public enum items
{
    none, kirves, luoti, karhunKapala, kiulu, kuuppa, vesi, halko, halkoPuolikas, halkoNeljannes, makkara, sieni, pullo, sandaali, kivaari
}
