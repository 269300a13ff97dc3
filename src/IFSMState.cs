/// <summary>
/// 状态机的状态
/// </summary>
public interface IFSMState<T>
{
    void Enter(T owner);
    void Execute(T owner);
    void Exit(T owner);
}
