/// <summary>
/// Envelope whose code is a string rather than an int, with a DescriptionOfAProduct payload.
/// </summary>
public struct OneUpBack
{
   public string code;
   public string msg;
   public DescriptionOfAProduct data;
}
