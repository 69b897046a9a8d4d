/// <summary>
/// Bullet kinds; Bomb is the only member, with value 0.
/// </summary>
public enum BulletType
{
    Bomb = 0
}
