/// <summary>
/// 题目类型，即题目表的 cate_id
/// </summary>
public enum SubjectType
{
    eGuessIdiom = 1,//猜成语
    eGuessWord = 2,//猜字
    eLookPicture = 3,//看图
    eFillWord = 4,//填词
}
