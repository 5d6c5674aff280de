/*
 * A callback that receives the sender in which a change was detected.
 */
namespace GALDETRO.DevTool
{
    public delegate void ChangeDetectedEventHandler(object sender);
}
