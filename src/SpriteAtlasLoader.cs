/*
 * Answers sprite atlas requests by loading the requested atlas from the sprite_atlas bundle in
 * StreamingAssets. The handler subscribes in OnEnable and unsubscribes in OnDisable. The bundle is
 * loaded on the first request and reused after that.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.IO;

public class SpriteAtlasLoader : MonoSingleton<SpriteAtlasLoader>
{
    private AssetBundle atlasBundle;

    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        SpriteAtlasManager.atlasRequested += AtlasRequested;
    }

    void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= AtlasRequested;
    }

    // Method will be called when some sprite requires a SpriteAtlas to be loaded. The loading is done asynchronously giving other sprites a chance to register request, so that we don’t load the same SpriteAtlas multiple times.
    void AtlasRequested(string tag, System.Action<SpriteAtlas> callback)
    {
        // The asset name is the tag plus .spriteatlas; for example, the tag ui gives
        // ui.spriteatlas.
        string atlasBundlePath = string.Format("{0}.spriteatlas", tag);
        Debuger.Log(atlasBundlePath);
        string assetPath = Path.Combine(Application.streamingAssetsPath, "sprite_atlas");
        if (atlasBundle == null)
        {
            // Loaded only once, on the first request, and kept in atlasBundle.
            atlasBundle = AssetBundle.LoadFromFile(assetPath);
        }

        SpriteAtlas atlas = atlasBundle.LoadAsset<SpriteAtlas>(atlasBundlePath);

        // The callback runs immediately with whatever LoadAsset returned.
        callback(atlas);
    }
}
