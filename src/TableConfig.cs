using UnityEngine;

/// <summary>
/// Generic key/value row; values are strings and the reader has to convert them.
/// </summary>
public class PConfig
{
	public int id;//Id
	public string key;//参数
	public string value;//值
}
public class PGuide
{
	public int id;//Id
	public string content;//代码文本
	public int hand_pos_x;//手指
	public int hand_pos_y;//手指
	public int panel_pos_x;//角色
	public int panel_pos_y;//角色
}
/// <summary>
/// One row per day and ecpm level; video_N holds the value for N watched videos, and video_max
/// covers 20 or more.
/// </summary>
public class PIncomeEcpm
{
	public int id;//id
	public int day;//天数
	public string ecpm;//等级	
	public float video_0;//0个
	public float video_1;//1个
	public float video_2;//2个
	public float video_3;//3个
	public float video_4;//4个
	public float video_5;//5个
	public float video_6;//6个
	public float video_7;//7个
	public float video_8;//8个
	public float video_9;//9个
	public float video_10;//10个
	public float video_11;//11个
	public float video_12;//12个
	public float video_13;//13个
	public float video_14;//14个
	public float video_15;//15个
	public float video_16;//16个
	public float video_17;//17个
	public float video_18;//18个
	public float video_19;//19个
	public float video_max;//20个以上
}
public class PSound
{
	public int id;//Id
	public string name;//名称
}
public class PSubject
{
    public int id;
    public int cate_id;
    public string title;
    public string content;
    public int answer;
    public int grade;
    public string redpackage;
}

public class PSubjectCate
{
    public int id;
    public string name;
    public string prefab;
}
