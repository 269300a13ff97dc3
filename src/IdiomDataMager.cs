/*
 * Holds the fill-word grids of the data_config table cfg_idiom. A fill-word question's title is
 * the index of its grid in mIdiomList.
 */
using System.Collections.Generic;
using UnityEngine;

public class IdiomDataMager : Singleton<IdiomDataMager>
{
    public List<PIdiomList> mIdiomList;

    /// <summary>
    /// Loads the table on the first call only.
    /// </summary>
    public void Init()
    {
        if (mIdiomList != null)
        {
            return;
        }
        TextAsset textAsset = (TextAsset)MonoSingleton<BundleManager>.Instance.LoadBundle(Const.Bundle_Data_Config, "cfg_idiom");
        mIdiomList = LitJson.JsonMapper.ToObject<List<PIdiomList>>(textAsset.text);
    }
}
