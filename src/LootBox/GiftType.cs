/*
 * Six gift kinds in the LootBox namespace, with None at zero.
 */
namespace LootBox
{
    public enum GiftType
    {
        None,
        DigitalCurrency,
        GameWeapon,
        GameGrenade,
        Health,
        Ammo
    }
}
