/// <summary>
/// Type of scSelectLevel's BubbleRect field, which nothing reads.
/// </summary>
public class scBubbleButton
{
}
