// A stand-in for iTween, an outside tweening script that no package registry serves: only the type
// that Button.cs declares a field of. Nothing tweens.
public class iTween
{
    public enum EaseType { linear }
}
