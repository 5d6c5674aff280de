/*
 * An editor change detector that accepts change listeners and can be reset.
 */
namespace GALDETRO.DevTool
{
    public interface IEditorChangeDetector
    {
        void AddListenerWithDulicationCheck(ChangeDetectedEventHandler listener);
        void Reset();
    }

}
