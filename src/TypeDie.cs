/// <summary>
/// How the ninja died; CheckDie picks the death animation from it. TypeNull has none.
/// </summary>
public enum TypeDie
{
    TypeNull,
    DieTrap,
    DieElectric,
    DieFire
}
