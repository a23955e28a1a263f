/// <summary>
/// The pooled objects PoolSpawn hands out; each has one prefab.
/// </summary>
public enum PoolType
{
    Dart,
    DartEnemyShoot,
    BatBullet,
    BulletTrap,
    BonuesGift,
    BonuesGold,
    BonuesBomb,
    KeyFx,
    EfBlood,
    EfAxitDead,
    EfFireDead,
    EfGrounding,
    EfectJump,
    EfGroundMap,
    EfSmokeHide,
    EfectDestroyBox,
    EfectDestroyDart
}
