/*
 * Base of the per-window proxies: one shared instance each, with Ready and OnClear hooks.
 */
public abstract class ProxyBase<T> : Singleton<T> where T : class
{
    public abstract void Ready();
    public abstract void OnClear();
}
