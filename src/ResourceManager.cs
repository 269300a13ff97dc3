/*
 * Singleton that caches Resources.Load results per asset type in five dictionaries keyed by path.
 * Each Get method returns the cached entry when the path is present and otherwise calls the
 * matching Load method. Load always loads again and overwrites the entry. A load that returns null
 * is stored too, so later Get calls for that path return the cached null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager
{
	private static ResourceManager instance = null;
	Dictionary<string, GameObject> objectDic;
	Dictionary<string, Sprite> spriteDic;
    Dictionary<string, Texture> textureDic;
	Dictionary<string, TextAsset> textAssetDic;
	Dictionary<string, Material> materialDic;

	public static ResourceManager Instance
	{
		get
		{
			// The single instance is created on first access.
			if (instance == null) {
				instance = new ResourceManager ();
			}
			return instance;
		}

	}

	/// <summary>
	/// Has no body; calling it through Instance only ensures the object exists.
	/// </summary>
	public void Init()
	{
    }

	/// <summary>
	/// The constructor is private, so Instance is the only way to get the object.
	/// </summary>
	private ResourceManager()
	{
		objectDic = new Dictionary<string, GameObject> ();
		spriteDic = new Dictionary<string, Sprite> ();
        textureDic = new Dictionary<string, Texture>();
        textAssetDic = new Dictionary<string, TextAsset> ();
		materialDic = new Dictionary<string, Material> ();
	}

	public GameObject GetObject(string dir)
	{
		if (objectDic.ContainsKey (dir)) { 
			return objectDic [dir];
		}
		return LoadGameObject (dir);
	}

	public GameObject LoadGameObject(string dir)
	{
        
        GameObject obj = Resources.Load<GameObject> (dir);
		// The result is stored even when it is null.
		objectDic [dir] = obj;
		return obj;
	}

	public Sprite GetSprite(string dir)
	{
        if (spriteDic.ContainsKey (dir)) { 
			return spriteDic [dir];
		}
		return LoadSprite (dir);
	}

	public Sprite LoadSprite(string dir)
	{
        Sprite obj = Resources.Load<Sprite> (dir);
		spriteDic [dir] = obj;

        return obj;
    }

    public Texture GetTexture(string dir)
    {
        if (textureDic.ContainsKey(dir))
        {
            return textureDic[dir];
        }
        return LoadTexture(dir);
    }

    public Texture LoadTexture(string dir)
    {
        // Textures follow the same cache-or-load rule as the other types.
        Texture tex = Resources.Load<Texture>(dir);
        textureDic[dir] = tex;

        return tex;
    }


    public TextAsset GetTextAsset(string dir)
	{
		if (textAssetDic.ContainsKey (dir)) { 
			return textAssetDic [dir];
		}
		return LoadTextAsset (dir);
	}

	public TextAsset LoadTextAsset(string dir)
	{
		TextAsset obj = Resources.Load<TextAsset> (dir);
		textAssetDic [dir] = obj;
		return obj;
	}

	public Material GetMaterial(string dir)
	{
		if (materialDic.ContainsKey (dir)) { 
			return materialDic [dir];
		}
		return LoadMaterial (dir);
	}

	public Material LoadMaterial(string dir)
	{
		Material obj = Resources.Load<Material> (dir);
		materialDic [dir] = obj;
		return obj;
	}
}
