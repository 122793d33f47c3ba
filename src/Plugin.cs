/*
 * Sets up the mod at load: publishes the logger and the Enabled setting through static fields,
 * then applies the assembly's Harmony patches, and removes them when the plugin object is
 * destroyed.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;

namespace DeathsquitoSurfingFix
{
    [BepInPlugin("ellavan.valheim.deathsquitosurfingfix", "Deathsquito Surfing Fix", Version)]
    public sealed class Plugin : BaseUnityPlugin
    {
        internal const string Version = "1.0.0";

        internal static ManualLogSource Log = null!;
        internal static ConfigEntry<bool> Enabled = null!;

        private Harmony? harmony;

        private void Awake()
        {
            Log = Logger;

            Enabled = Config.Bind(
                "General", "Enabled", true,
                "Fix Valheim 1.0's ice-slipping layer check so standing on creatures no longer counts as ice. Requires restart.");

            harmony = new Harmony("ellavan.valheim.deathsquitosurfingfix");
            // Must run after Log and Enabled are assigned, because patch preparation reads
            // Enabled.Value and the transpiler logs through Log.
            harmony.PatchAll(typeof(Plugin).Assembly);
        }

        private void OnDestroy()
        {
            harmony?.UnpatchSelf();
        }
    }
}
