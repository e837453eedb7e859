/// <summary>
/// An enum of 41 values with default numbering and none at zero; the names run on in one sequence
/// across lines, so inserting one shifts every later number.
/// </summary>
public enum ae
{
    none,
    menUButton, menuSlide,
    swing,
    aseShoot, aseLoad, aseClick,
    puuHitAxe, puuBreak, puuInPieces, puuHitGround, puuUuniin,
    halkoHitAxe, lehdetHuitasu, lasiBreak,
    kauhaHitKiulu, heitaWater, vesiHitGround, vesiCollision, vesiCollisionHuge,
    loyly, loylySmall,
    syaminen, syoSieni, juaminen,
    saunaJampComment, saunaJampKuuma, saunaJampHurt, saunaJampKiroo, saunaJampDies,
    bileComment, bileHurt, bileKiroo, bileDies,
    karhuSounds, karhUChase, karhuYell, karhuSwing, karhuHit, karhuDie, karhuEPIC
}
