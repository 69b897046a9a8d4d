/// <summary>
/// A two-member enum with explicit values 311 and 56 and no zero member.
/// </summary>
public enum TypeBullet
{
    Type31_1 = 311,
    Type56 = 56
}
