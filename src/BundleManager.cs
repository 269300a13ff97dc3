/*
 * Loads a fixed set of asset bundles from StreamingAssets once, in Awake. It then serves sprites,
 * prefab copies, objects and audio clips from them by bundle name and asset name. Every accessor
 * indexes loadedAssetBundles directly, so the bundle name must be one of the listed names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using UnityEngine.U2D;

public class BundleManager : MonoSingleton<BundleManager>
{
    public Dictionary<string, AssetBundle> loadedAssetBundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Bundle file names in StreamingAssets; each one is stored under the same name.
    /// </summary>
    private List<string> bundles = new List<string>() 
    {
        "ui_windows",
        "data_config",
        "sound",
        "sprite_atlas",
        "sprite_subject",
    };

    protected override void Awake()
    {
        base.Awake();
        foreach (string bundle in bundles)
        {
            AssetBundle ab = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundle));
            // Add throws on a duplicate key, so the list entries must be unique.
            loadedAssetBundles.Add(bundle, ab);
        }
    }

    public void SetAssetBundleSpriteAtlas(Image image, string bundleName, string AtlasName, string spriteName)
    {
        // Looks up the atlas in the bundle, then the sprite in the atlas. A null image loads the
        // sprite but assigns nothing, and a missing sprite only logs an error.
        Sprite spr = loadedAssetBundles[bundleName].LoadAsset<SpriteAtlas>(AtlasName).GetSprite(spriteName);
        if (spr != null)
        {
            if (image != null)
            {
                image.sprite = spr;
            }
        }
        else
        {
            Debug.LogErrorFormat("SetAssetBundleSprite Faild: {0}, {1}", AtlasName, spriteName);
        }
    }

    public void SetAssetBundleSprite(Image image, string bundleName, string spriteName )
    {
        // Same flow as the atlas version, but the sprite is loaded directly from the bundle.
        Sprite spr = loadedAssetBundles[bundleName].LoadAsset<Sprite>(spriteName);
        if (spr != null)
        {
            if (image != null)
            {
                image.sprite = spr;
            }
        }
        else
        {
            Debug.LogErrorFormat("SetAssetBundleSprite Faild: {0}, {1}", bundleName, spriteName );
        }
    }

    public GameObject InstantiateGameObject(string bundleName, string objName)
    {
        GameObject go = loadedAssetBundles[bundleName].LoadAsset<GameObject>(objName);
        // Each call returns a new copy; the loaded prefab itself is not returned.
        return GameObject.Instantiate(go);
    }

    public Object LoadBundle(string bundleName, string objName)
    {
        return loadedAssetBundles[bundleName].LoadAsset<Object>(objName);
    }

    public AudioClip LoadAudioClip(string bundleName, string objName)
    {
        return loadedAssetBundles[bundleName].LoadAsset<AudioClip>(objName);
    }
}
