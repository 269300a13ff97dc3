/// <summary>
/// The two HTTP methods a request can be sent with.
/// </summary>
public enum HttpRequestType
{
    GET,
    Post
}
