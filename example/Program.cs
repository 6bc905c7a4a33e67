// Does BepInEx's and the game's part: loads the plug-in, then fires each shot given as "GUN PELLETS LANDED"
// (GUN is shotgun, pistol or bow) and prints the game's tally.
using HurricaneVR.Framework.Weapons.Bow;
using HurricaneVR.Framework.Weapons.Guns;
using MyShotgunsAccurate;

new Plugin().Load();
var game = new ANBGameLogic();
foreach (var shot in args)
{
    var parts = shot.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (parts[0] == "bow") new HVRPhysicsBow().ShootArrow();
    else new ANBHVRGunBase { isShotgun = parts[0] == "shotgun" }.OnFire();
    for (var i = 0; i < int.Parse(parts[1]); i++) game.AddBullet(1);
    for (var i = 0; i < int.Parse(parts[2]); i++) game.AddShotHit(1);
}
Console.WriteLine($"bullets: {game.bulletsFired}, hits: {game.shotHits}");
