using System;
using BepInEx;
using BepInEx.Logging;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using HurricaneVR.Framework.Weapons.Bow;
using HurricaneVR.Framework.Weapons.Guns;

namespace MyShotgunsAccurate;

[BepInPlugin("myshotgunsaccurate.gunmancontracts", "MyShotgunsAccurate", "1.0.0")]
[BepInProcess("GunmanContracts.exe")]
public sealed class Plugin : BasePlugin
{
    internal static new ManualLogSource Logger = null!;

    public override void Load()
    {
        Logger = Log;
        // Logger is set first because Start logs through it.
        Start();
    }

    public override bool Unload() => false;

    static void Start()
    {
        try
        {
            var harmony = new Harmony("myshotgunsaccurate.gunmancontracts");

            harmony.PatchAll(typeof(ShotgunAccuracy.Fire));
            harmony.PatchAll(typeof(ShotgunAccuracy.Arrow));
            harmony.PatchAll(typeof(ShotgunAccuracy.Fired));
            harmony.PatchAll(typeof(ShotgunAccuracy.Hit));
            Logger.LogInfo("MyShotgunsAccurate enabled: a shotgun blast counts as one shot, and one hit if any pellet lands.");
        }
        catch (Exception error)
        {
            // PatchAll may have applied some patches before throwing; setting Failed makes every
            // one of them step aside.
            ShotgunAccuracy.Failed = true;
            Logger.LogError($"MyShotgunsAccurate could not activate: {error}");
        }
    }
}

// What all the patches share. An error thrown in any patch stops the mod for the
// rest of the session, leaving shot accuracy to the game's own counting, and
// `Failed` stays set until the next launch.
static class ShotgunAccuracy
{
    internal static bool Failed;

    static void Stop(Exception error)
    {
        Failed = true;
        // Clearing the tally leaves no blast open, so nothing stays withheld.
        ShotTally.Reset();
        Plugin.Logger?.LogWarning($"MyShotgunsAccurate stopped, accuracy is the game's again: {error}");
    }

    [HarmonyPatch(typeof(ANBHVRGunBase), "OnFire")]
    internal static class Fire
    {
        static void Prefix(ANBHVRGunBase __instance)
        {
            if (Failed) return;

            try
            {
                // A null gun is treated as not a shotgun, which still closes any blast left open.
                ShotTally.BeginShot(__instance != null && __instance.isShotgun);
            }
            catch (Exception error)
            {
                Stop(error);
            }
        }
    }

    // A bow shot is never a shotgun blast, so it closes any blast still open.
    [HarmonyPatch(typeof(HVRPhysicsBow), "ShootArrow")]
    internal static class Arrow
    {
        static void Prefix()
        {
            if (Failed) return;

            try
            {
                ShotTally.BeginShot(false);
            }
            catch (Exception error)
            {
                Stop(error);
            }
        }
    }

    [HarmonyPatch(typeof(ANBGameLogic), "AddBullet")]
    internal static class Fired
    {
        // The first pellet of a blast is counted as one bullet, the rest are withheld.
        static bool Prefix(ref float bullets)
        {
            if (Failed) return true;

            try
            {
                // A false return from a Harmony prefix skips AddBullet, so a withheld pellet never
                // reaches the game's tally.
                if (!ShotTally.CountBullet()) return false;

                // The counted pellet is reported as exactly one bullet, whatever amount the game
                // passed in.
                bullets = 1f;
            }
            catch (Exception error)
            {
                Stop(error);
            }

            // After an error the original still runs with the game's own value, so that pellet is
            // counted as usual.
            return true;
        }
    }

    [HarmonyPatch(typeof(ANBGameLogic), "AddShotHit")]
    internal static class Hit
    {
        // The first pellet of a blast that lands is counted as one hit, the rest are withheld.
        static bool Prefix(ref float num)
        {
            if (Failed) return true;

            try
            {
                if (!ShotTally.CountHit()) return false;

                num = 1f;
            }
            catch (Exception error)
            {
                Stop(error);
            }

            return true;
        }
    }
}

// The pellet accounting: one blast of a shotgun counts once in shots, and once in
// hits if any pellet lands.
static class ShotTally
{
    static bool blastLive;
    static bool bulletCounted;
    static bool hitCounted;

    // One blast at a time; a gun that is not a shotgun opens no blast.
    internal static void BeginShot(bool isShotgun)
    {
        blastLive = isShotgun;
        bulletCounted = false;
        hitCounted = false;
    }

    // False to withhold a pellet already counted this blast, true otherwise.
    internal static bool CountBullet()
    {
        // With no blast open this returns true so the game counts as usual; inside a blast it
        // returns true once, then false, so a blast of eight pellets adds one.
        if (!blastLive || bulletCounted) return !blastLive;

        bulletCounted = true;
        return true;
    }

    // False to withhold a landed pellet already counted this blast, true otherwise.
    internal static bool CountHit()
    {
        if (!blastLive || hitCounted) return !blastLive;

        hitCounted = true;
        return true;
    }

    internal static void Reset() => BeginShot(false);
}
