using System.Collections.Generic;

/// <summary>
/// 填词题的格子：IndexList 是格子序号(0-47，8列6行)，WordList 是对应的字，AnswerList 是要填的两个位置
/// </summary>
public class PIdiomList
{
    public List<int> IndexList;
    public List<string> WordList;
    public List<int> AnswerList;
}
