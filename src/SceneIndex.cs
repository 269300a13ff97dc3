/// <summary>
/// 场景，值即 Build 序号
/// </summary>
public enum SceneIndex
{
    eEntry = 0,
    eLoad = 1,
    eGame = 2,
}
