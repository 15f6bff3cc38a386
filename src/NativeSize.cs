/// <summary>
/// Lists three size choices: Small, Medium and Large.
/// </summary>
public enum NativeSize
{
    Small,
    Medium,
    Large,
}
