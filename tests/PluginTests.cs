/*
 * Checks the plugin against the stub Character. Start sends Awake through AddComponent, and
 * Object.Destroy sends OnDestroy, so each test patches and then unpatches around its layer checks.
 * The tests expect three things: once patched, both methods count only layer 3 as ice; setting
 * Enabled = false in the config file leaves the raw test in place; and destroying the plugin
 * brings the raw test back.
 */
using System;
using System.IO;
using Xunit;
using Object = UnityEngine.Object;

namespace DeathsquitoSurfingFix.Tests
{
    // One class, so the tests run one at a time: Harmony patches are process-wide.
    public sealed class PluginTests
    {
        private static Plugin Start() => new UnityEngine.GameObject().AddComponent<Plugin>();

        // Whether UpdateWalking and ApplySlippery each call this layer ice.
        private static (bool, bool) OnIce(int layer)
        {
            Character character = new Character();
            character.ground.layer = layer;
            character.UpdateWalking(0f);
            character.ApplySlippery();
            return (character.walkingSlippery, character.slippery);
        }

        [Fact]
        public void FixMakesOnlyTheIceLayerSlipperyAndSaysSo()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Plugin plugin = Start();
            (bool, bool) creature = OnIce(9), ice = OnIce(3);
            Object.Destroy(plugin);
            Assert.Equal((false, false), creature);
            Assert.Equal((true, true), ice);
            Assert.Contains("Fixed slippery layer check in Character.UpdateWalking.", output.ToString());
            Assert.Contains("Fixed slippery layer check in Character.ApplySlippery.", output.ToString());
        }

        [Fact]
        public void DisabledInConfigPatchesNothing()
        {
            string path = "BepInEx/config/ellavan.valheim.deathsquitosurfingfix.cfg";
            Directory.CreateDirectory("BepInEx/config");
            // The stub ConfigFile reads this file only inside Bind, so it must exist while Start
            // runs. Deleting it right after keeps the other tests on their defaults.
            File.WriteAllText(path, "[General]\nEnabled = false\n");
            Plugin plugin = Start();
            File.Delete(path);
            (bool, bool) creature = OnIce(9);
            Object.Destroy(plugin);
            Assert.Equal((true, true), creature);
        }

        [Fact]
        public void DestroyBringsBackTheGamesTest()
        {
            Object.Destroy(Start());
            Assert.Equal((true, true), OnIce(9));
        }
    }
}
