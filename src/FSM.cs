/// <summary>
/// 有限状态机
/// </summary>
/// <typeparam name="T"></typeparam>
public class FSM<T>
{
    /// <summary>
    /// 状态机持有者
    /// </summary>
    private T owner;

    public IFSMState<T> CurrentState { get; private set; }

    public IFSMState<T> PreviousState { get; private set; }

    public FSM(T owner)
    {
        this.owner = owner;
    }

    public void Update()
    {
        if (CurrentState != null)
            CurrentState.Execute(owner);
    }

    /// <summary>
    /// PreviousState is recorded first, then the old state's Exit runs before the new state's
    /// Enter. A null newState leaves no current state.
    /// </summary>
    public void ChangeState(IFSMState<T> newState)
    {
        PreviousState = CurrentState;

        if (CurrentState != null)
            CurrentState.Exit(owner);

        CurrentState = newState;

        if (CurrentState != null)
            CurrentState.Enter(owner);
    }

    /// <summary>
    /// Two calls in a row return to the starting state, because each swap makes the state just left
    /// the previous one.
    /// </summary>
    public void RevertState()
    {
        ChangeState(PreviousState);
    }

    /// <summary>
    /// Matches by runtime type, so any instance of the same state class counts as equal. state must
    /// not be null.
    /// </summary>
    public bool IsCurrentState(IFSMState<T> state)
    {
        return CurrentState != null && CurrentState.GetType() == state.GetType();
    }

    public void Clear()
    {

    }
}
