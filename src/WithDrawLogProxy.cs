/// <summary>
/// Proxy for the withdrawal-log window; Ready and OnClear do nothing.
/// </summary>
public class WithDrawLogProxy : ProxyBase<WithDrawLogProxy>
{
    public override void Ready()
    {
    }
    public override void OnClear()
    {
    }
}
