/*
 * A read-only message made of a sender object, a string subject and an object content.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IMessage
    {
        object Sender { get; }
        string Subject { get; }
        object Content { get; }
    }
}
