/*
 * Empty message type; it adds no fields to the base Message.
 */
using com.ootii.Messages;

public class MatchMessage : Message
{
    public MatchMessage()
    {
    } // Default constructor
}
