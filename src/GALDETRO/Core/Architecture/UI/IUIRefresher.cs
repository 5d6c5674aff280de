/*
 * A UI object that exposes a single Refresh call.
 */
namespace GALDETRO.Core.Architecture.UI
{
    public interface IUIRefresher
    {
        void Refresh();
    }
}
