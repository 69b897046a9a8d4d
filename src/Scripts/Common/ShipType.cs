/// <summary>
/// Ship identifiers in which Ship4 through Ship9 alias the named ships with equal values.
/// </summary>
public enum ShipType
{
    NoThing = 0,
    AMG077 = 1,
    Cobrayle = 2,
    ZigZagShip = 3,
    FlameShip = 4,
    BatterBaseGun = 5,
    BatterBossGun = 6,
    StealthShip = 7,
    MechaShip = 8,
    StealthShipMK2 = 9,
    Ship10 = 10,
    Ship4 = 4,
    Ship5 = 5,
    Ship6 = 6,
    Ship7 = 7,
    Ship8 = 8,
    Ship9 = 9
}
