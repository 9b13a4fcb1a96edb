using System.Collections.Generic;

namespace Song.Unity
{
    /// <summary>
    /// Message bus between forms: listeners register per message type, and SendMessage hands the
    /// payload to every listener of that type.
    /// </summary>
    public static class MessageCenter
    {
        public delegate void DelMessageDelivery(KeyValuesUpdate kv);

        private static Dictionary<string, DelMessageDelivery> _dicMessages = new Dictionary<string, DelMessageDelivery>();

        public static void AddMsgListener(string messageType, DelMessageDelivery handler)
        {
            if (!_dicMessages.ContainsKey(messageType))
            {
                _dicMessages.Add(messageType, null);
            }
            _dicMessages[messageType] += handler;
        }

        public static void RemoveMsgListener(string messageType, DelMessageDelivery handler)
        {
            _dicMessages[messageType] -= handler;
        }

        /// <summary>
        /// A type nobody listens to is dropped.
        /// </summary>
        public static void SendMessage(string messageType, KeyValuesUpdate kv)
        {
            DelMessageDelivery del;
            if (_dicMessages.TryGetValue(messageType, out del) && del != null)
            {
                del(kv);
            }
        }
    }
}
