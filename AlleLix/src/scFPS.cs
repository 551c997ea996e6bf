/// <summary>
/// Kept by scRunFox (gFPS) but never read; frame counting is zFPS's job.
/// </summary>
public class scFPS
{
}
