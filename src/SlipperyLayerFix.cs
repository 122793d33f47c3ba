using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;

namespace DeathsquitoSurfingFix
{
    // Patches the slipperiness raycasts in Character.UpdateWalking and Character.ApplySlippery.
    //
    // The original check is:    (s_slipperyStuffMask & hit.collider.gameObject.layer) != 0
    // The intended check is (s_slipperyStuffMask & (1 << layer)) != 0: a layer test.
    [HarmonyPatch]
    internal static class SlipperyLayerFix
    {
        private static readonly FieldInfo Mask = AccessTools.Field(typeof(Character), "s_slipperyStuffMask");
        private static readonly MethodInfo GetLayer = AccessTools.PropertyGetter(typeof(GameObject), nameof(GameObject.layer));
        private static readonly MethodInfo Bit = AccessTools.Method(typeof(SlipperyLayerFix), nameof(LayerBit));

        /// <summary>
        /// Returning false leaves both target methods unpatched.
        /// </summary>
        private static bool Prepare() => Plugin.Enabled.Value;

        private static IEnumerable<MethodBase> TargetMethods()
        {
            yield return AccessTools.Method(typeof(Character), "UpdateWalking");
            yield return AccessTools.Method(typeof(Character), "ApplySlippery");
        }

        /// <summary>
        /// Unity layers are 0–31, so the shift stays within an int; layer 9 gives 512.
        /// </summary>
        private static int LayerBit(int layer) => 1 << layer;

        // After each load of s_slipperyStuffMask, finds the following get_layer call that feeds an `and`
        // and inserts a call to LayerBit before the `and`.
        private static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> codes, MethodBase original)
        {
            List<CodeInstruction> code = new List<CodeInstruction>(codes);
            int fixes = 0;
            for (int i = 0; i < code.Count; i++)
            {
                if (!code[i].LoadsField(Mask))
                {
                    continue;
                }
                // The window of six instructions keeps the match to the get_layer belonging to
                // this mask load rather than a later, unrelated one.
                for (int j = i + 1; j < code.Count && j <= i + 6; j++)
                {
                    if (code[j].Calls(GetLayer) && j + 1 < code.Count && code[j + 1].opcode == OpCodes.And)
                    {
                        // Inserted between get_layer and and, so the raw layer on the stack
                        // becomes its bit before masking. Layer 9 against a mask with bit 9 then
                        // tests 512 instead of 9.
                        code.Insert(j + 1, new CodeInstruction(OpCodes.Call, Bit));
                        fixes++;
                        break;
                    }
                }
            }

            if (fixes == 1)
            {
                Plugin.Log.LogInfo($"Fixed slippery layer check in Character.{original.Name}.");
            }
            else
            {
                Plugin.Log.LogWarning($"Expected 1 slippery layer check in Character.{original.Name}, fixed {fixes}. The game may have changed or already fixed this; the patch did nothing here.");
            }
            return code;
        }
    }
}
