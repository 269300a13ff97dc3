/*
 * Loads one JSON table per row type T from the data_config bundle into a list and an id-keyed
 * dictionary, with one shared instance per T. LoadData must run first: the list is null before it,
 * and key lookups return default(T).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表格数据
/// </summary>
/// <typeparam name="T"></typeparam>
public sealed class TableData<T> : Singleton<TableData<T>>
{
    List<T> mTableDataList;
    Dictionary<int, T> mTableDataDict;

    public TableData()
    {
        mTableDataDict = new Dictionary<int, T>();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData(string tableName)
    {
        TextAsset textAsset = (TextAsset)MonoSingleton<BundleManager>.Instance.LoadBundle(Const.Bundle_Data_Config, tableName);

        mTableDataList = LitJson.JsonMapper.ToObject<List<T>>(textAsset.text);
        for (int i = 0; i < mTableDataList.Count; i++)
        {
            T tableData = mTableDataList[i];
            // Rows need a public field named id. Its value is converted to text and parsed, and a
            // repeated id keeps the later row.
            int id = int.Parse(typeof(T).GetField("id").GetValue(tableData).ToString());
            mTableDataDict[id] = tableData;
        }
    }

    public List<T> GetDataList()
    {
        return mTableDataList;
    }

    public T GetDataByKey(int id)
    {
        T data = default(T);
        mTableDataDict.TryGetValue(id, out data);
        return data;
    }
}
