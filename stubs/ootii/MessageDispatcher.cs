// Stand-in for ootii's message dispatcher (com.ootii.Messages): listeners by message type; a message
// sent with no delay reaches them at once, one with a delay after that much game time.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public interface IMessage
    {
        string Type { get; set; }
        object Sender { get; set; }
        object Data { get; set; }
        float Delay { get; set; }
    }

    public class Message : IMessage
    {
        public string Type { get; set; }
        public object Sender { get; set; }
        public object Data { get; set; }
        public float Delay { get; set; }
    }

    public delegate void MessageHandler(IMessage message);

    public static class MessageDispatcher
    {
        private static readonly Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>>();

        public static void AddListener(string messageType, MessageHandler handler, bool immediate = false)
        {
            if (!listeners.TryGetValue(messageType, out List<MessageHandler> list)) listeners[messageType] = list = new List<MessageHandler>();
            list.Add(handler);
        }

        public static void RemoveListener(string messageType, MessageHandler handler, bool immediate = false)
        {
            if (listeners.TryGetValue(messageType, out List<MessageHandler> list)) list.Remove(handler);
        }

        public static void SendMessage(object sender, string messageType, object data, float delay)
        {
            Message message = new Message { Sender = sender, Type = messageType, Data = data, Delay = delay };
            if (delay > 0f) GameLoop.Schedule(Time.time + delay, () => Dispatch(message));
            else Dispatch(message);
        }

        private static void Dispatch(IMessage message)
        {
            if (!listeners.TryGetValue(message.Type, out List<MessageHandler> list)) return;
            foreach (MessageHandler handler in list.ToArray()) handler(message);
        }
    }
}
