/*
 * Gathers six typed config tables behind one manager. The constructor takes each table object from
 * its own singleton. LoadTableData then passes each table a resource name to load from. The
 * getters only forward to those tables, returning either a table's whole row list or one row by
 * int key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being a Singleton subclass, it is reached through Singleton&lt;TableManager&gt;.Instance rather
/// than by new.
/// </summary>
public sealed class TableManager : Singleton<TableManager>
{
    private TableData<PConfig> mPConfigTable;
	private TableData<PSound> mPSoundTable;
	private TableData<PGuide> mPGuideTable;
	private TableData<PIncomeEcpm> mPIncomeEcpmTable;
    private TableData<PSubject> mPSubjectTable;
    private TableData<PSubjectCate> mPSubjectCateTable;

    /// <summary>
    /// Only fetches the table objects; no rows are read until LoadTableData is called.
    /// </summary>
    public TableManager()
	{
        mPConfigTable = Singleton<TableData<PConfig>>.Instance;
        mPSoundTable = Singleton<TableData<PSound>>.Instance;
        mPGuideTable = Singleton<TableData<PGuide>>.Instance;
        mPIncomeEcpmTable = Singleton<TableData<PIncomeEcpm>>.Instance;
        mPSubjectTable = Singleton<TableData<PSubject>>.Instance;
        mPSubjectCateTable = Singleton<TableData<PSubjectCate>>.Instance;
	}

	/// <summary>
	/// Each table gets its own resource name, so adding a table means a new field, a constructor
	/// line, a LoadData call and a getter pair.
	/// </summary>
	public void LoadTableData()
	{
        mPConfigTable.LoadData("cfg_pconfig");
        mPSoundTable.LoadData("cfg_psound");
        mPGuideTable.LoadData("cfg_pguide");
        mPIncomeEcpmTable.LoadData("cfg_pincomeecpm");
        mPSubjectTable.LoadData("cfg_psubject");
        mPSubjectCateTable.LoadData("cfg_psubjectcate");
    }

    public List<PConfig> GetPConfigData()
    {
        return mPConfigTable.GetDataList();
    }

    public List<PSound> GetPSoundData()
    {
        return mPSoundTable.GetDataList();
    }

    public List<PGuide> GetPGuideData()
    {
        return mPGuideTable.GetDataList();
    }

    public List<PIncomeEcpm> GetPIncomeEcpmData()
    {
        return mPIncomeEcpmTable.GetDataList();
    }
    public List<PSubject> GetPSubjectData()
    {
        return mPSubjectTable.GetDataList();
    }
    public List<PSubjectCate> GetPSubjectCateData()
    {
        return mPSubjectCateTable.GetDataList();
    }

    /// <summary>
    /// The id is handed straight to GetDataByKey; no check or lookup happens here.
    /// </summary>
    public PConfig GetPConfigByKey(int id)
    {
        return mPConfigTable.GetDataByKey(id);
    }

    public PSound GetPSoundByKey(int id)
    {
        return mPSoundTable.GetDataByKey(id);
    }

    public PGuide GetPGuideByKey(int id)
    {
        return mPGuideTable.GetDataByKey(id);
    }

    public PIncomeEcpm GetPIncomeEcpmByKey(int id)
    {
        return mPIncomeEcpmTable.GetDataByKey(id);
    }
    public PSubject GetPSubjectByKey(int id)
    {
        return mPSubjectTable.GetDataByKey(id);
    }
    public PSubjectCate GetPSubjectCateByKey(int id)
    {
        return mPSubjectCateTable.GetDataByKey(id);
    }

}
