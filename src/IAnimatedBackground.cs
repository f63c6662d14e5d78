/// <summary>
/// Contract for a background that animates in, optionally all at once.
/// </summary>
public interface IAnimatedBackground
{
    void AnimateIn(bool instant = false);
}
