// Stand-in for the game's classes that Plugin.cs patches (the game, a Unity IL2CPP host, is not to be had here).
// NoInlining keeps the JIT from inlining a patched method into its caller, past the patch.
using System.Runtime.CompilerServices;

namespace HurricaneVR.Framework.Weapons.Guns
{
    public class ANBHVRGunBase
    {
        public bool isShotgun;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFire() { }
    }
}

namespace HurricaneVR.Framework.Weapons.Bow
{
    public class HVRPhysicsBow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShootArrow() { }
    }
}

// The game's own accuracy tally.
public class ANBGameLogic
{
    public float bulletsFired;
    public float shotHits;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddBullet(float bullets) => bulletsFired += bullets;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddShotHit(float num) => shotHits += num;
}
