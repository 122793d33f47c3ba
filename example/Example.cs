#:project ../src/DeathsquitoSurfingFix.csproj
#:property PublishAot=false
// Plays the loader's and the game's part, which can't be had here.
using DeathsquitoSurfingFix;
using UnityEngine;

Plugin plugin = new GameObject().AddComponent<Plugin>();
foreach (string layer in args)
{
    Character character = new Character();
    character.ground.layer = int.Parse(layer);
    character.UpdateWalking(0f);
    character.ApplySlippery();
    Console.WriteLine($"Layer {layer}: ice in UpdateWalking {character.walkingSlippery}, in ApplySlippery {character.slippery}");
}
UnityEngine.Object.Destroy(plugin);
