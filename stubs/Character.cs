// Stand-in for the game's Character: only the slippery-ground test the plug-in patches.
using UnityEngine;

public class Character
{
    // Bit of the ice layer 3; a static field, since the patch looks for its load.
    private static int s_slipperyStuffMask = 1 << 3;

    public GameObject ground = new GameObject();
    public bool walkingSlippery;
    public bool slippery;

    // The game's raw layer test: layer 9 shares bit 3 with the mask, so it counts as ice.
    public void UpdateWalking(float dt) => walkingSlippery = (s_slipperyStuffMask & ground.layer) != 0;

    public void ApplySlippery() => slippery = (s_slipperyStuffMask & ground.layer) != 0;
}
