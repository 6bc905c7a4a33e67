/*
 * Checks, through the game's own tally, that a shotgun blast of several pellets counts as one
 * shot, and as one hit only if a pellet lands, and that a later shot from another gun or the bow
 * counts as the game does.
 */
using HurricaneVR.Framework.Weapons.Bow;
using HurricaneVR.Framework.Weapons.Guns;
using MyShotgunsAccurate;
using Xunit;

// Harmony's patches and the plug-in's tally are process-wide: the plug-in is loaded once, and each test
// starts with a shot of its own.
public class PluginTests
{
    static PluginTests() => new Plugin().Load();

    /// <summary>
    /// xUnit builds a new instance for each test, so each tally starts at zero.
    /// </summary>
    readonly ANBGameLogic game = new();

    void Blast(int pellets, int landed, float firstAmount = 1)
    {
        new ANBHVRGunBase { isShotgun = true }.OnFire();
        game.AddBullet(firstAmount);
        for (var i = 1; i < pellets; i++) game.AddBullet(1);
        for (var i = 0; i < landed; i++) game.AddShotHit(1);
    }

    void AssertTally(float bullets, float hits)
    {
        Assert.Equal(bullets, game.bulletsFired);
        Assert.Equal(hits, game.shotHits);
    }

    [Fact]
    public void ShotgunBlastCountsOneShotAndOneHitIfAnyPelletLands()
    {
        // Eight pellets, the first worth 2.5, three landing: expected 1 shot, 1 hit.
        Blast(8, 3, firstAmount: 2.5f);
        AssertTally(1, 1);
        // No pellet lands, so shots reach 2 while hits stay 1.
        Blast(8, 0);
        AssertTally(2, 1);
        Blast(6, 2);
        AssertTally(3, 2);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnotherGunOrTheBowClosesTheBlastAndCountsAsTheGameDoes(bool bow)
    {
        Blast(8, 1);
        if (bow) new HVRPhysicsBow().ShootArrow();
        else new ANBHVRGunBase().OnFire();
        game.AddBullet(1);
        game.AddBullet(1);
        game.AddShotHit(1);
        game.AddShotHit(1);
        // The blast adds 1 and 1, and the two plain bullets and hits add 2 and 2.
        AssertTally(3, 3);
    }
}
