/*
 * The slot blend modes, named in lowercase: normal, additive, multiply and screen.
 */
namespace Spine
{
    public enum BlendMode
    {
        normal,
        additive,
        multiply,
        screen
    }
}
