/*
 * Empty base type for messages; Messanger files subscribers under a subclass's name.
 */
namespace SSBall
{
    public class MessageModel
    {
    }
}
