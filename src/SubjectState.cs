/// <summary>
/// 答题状态：按钮进场中、可作答、已作答
/// </summary>
public enum SubjectState
{
    eStart,
    eGame,
    eEnd,
}
