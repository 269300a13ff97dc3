// The start: does the Unity player's part. It builds the Entry scene (the objects the game's code
// expects and nothing creates) and hands over to the stand-in player loop, which runs frames and
// reads the typed commands from standard input.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player.Run(BuildEntryScene, "Entry", "Load", "Game");
    }

    static void BuildEntryScene()
    {
        new GameObject("Game").AddComponent<Game>();
        new GameObject("UAndAManager").AddComponent<UAndAManager>();
        new GameObject("SpriteAtlasLoader").AddComponent<SpriteAtlasLoader>();
    }
}
