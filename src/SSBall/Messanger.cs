/*
 * Lazily created singleton that routes messages to handlers grouped by the simple name of a
 * message type. Subscribe and UnSubscribe add or remove a handler under typeof(T).Name, and Notify
 * calls every handler listed under that name. Notify returns true when nobody is subscribed or
 * when at least one handler returns true.
 */
using System.Collections.Generic;

namespace SSBall
{
    public class Messanger
    {
        public delegate bool MessageHandler(MessageModel message);

        /// <summary>
        /// Keyed by Type.Name without namespace, so two message classes with the same simple name
        /// share one handler list.
        /// </summary>
        IDictionary<string, IList<MessageHandler>> _listeners;
        private static Messanger _instance = null;

        Messanger()
        {
            _listeners = new Dictionary<string, IList<MessageHandler>>();
        }

        public static Messanger Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Messanger();
                }
                return _instance;
            }
        }

        public bool Subscribe<T>(MessageHandler messageHandler) where T : MessageModel
        {
            string eventType = typeof(T).Name;
            UnityEngine.Debug.Log("<color=cyan>Subscribe Message : " + eventType + "</color>");

            if (!_listeners.ContainsKey(eventType))
            {
                _listeners.Add(eventType, new List<MessageHandler>());
            }
            IList<MessageHandler> listener = _listeners[eventType];
            // A handler already listed, by delegate equality, is not added again and false is
            // returned.
            if (listener.Contains(messageHandler))
            {
                return false;
            }
            listener.Add(messageHandler);
            return true;
        }

        public bool UnSubscribe<T>(MessageHandler messageHandler) where T : MessageModel
        {
            string eventType = typeof(T).Name;
            UnityEngine.Debug.Log("<color=green>Unsubscribe Message : " + eventType + "</color>");

            if (!_listeners.ContainsKey(eventType))
            {
                // Removing from a type with no list counts as success.
                return true;
            }
            IList<MessageHandler> listener = _listeners[eventType];
            // False when the handler was not subscribed under this type.
            return listener.Remove(messageHandler);
        }

        public bool Notify<T>(T message) where T : MessageModel
        {
            // The key comes from the compile-time T, so a derived message passed as its base type
            // reaches only the base type's handlers.
            string messageType = typeof(T).Name;

            // unsuccessful
            bool isSendingMessageSuccess = false;

            // nothing to send
            if (!_listeners.ContainsKey(messageType))
            {
                return true;
            }
            // A copy, so a handler that unsubscribes during Notify shifts no entry of this loop and
            // every handler subscribed at the start is notified.
            IList<MessageHandler> listeners = new List<MessageHandler>(_listeners[messageType]);

            for (int i = 0; i < listeners.Count; i++)
            {
                // successful
                if (listeners[i].Invoke(message))
                {
                    isSendingMessageSuccess = true;
                }
            }

            return isSendingMessageSuccess;
        }
    }
}
