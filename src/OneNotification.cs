/// <summary>
/// Plain title and content pair.
/// </summary>
public struct OneNotification
{
    public string title;
    public string content;
}
