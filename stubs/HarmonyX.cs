// Stand-in for the one HarmonyX overload that Plugin.cs calls and Lib.Harmony lacks; Lib.Harmony does the patching.
using System;

namespace HarmonyLib;

public static class HarmonyX
{
    public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
}
