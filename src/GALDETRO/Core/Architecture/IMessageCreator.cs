/*
 * A writable message; the new modifiers hide IMessage's getters behind settable properties with
 * the same names.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IMessageCreator: IMessage
    {
        new object Sender { get; set; }
        new string Subject { get; set; }
        new object Content { get; set; }
    }
}
