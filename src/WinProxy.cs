/// <summary>
/// Proxy for the win window; Ready and OnClear do nothing.
/// </summary>
public class WinProxy : ProxyBase<WinProxy>
{
    public override void Ready()
    {
    }
    public override void OnClear()
    {
    }
}
