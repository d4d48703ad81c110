using System;

namespace GService.Reader
{
    /// @hidecontent
    /// <summary>
    /// A page of messages.
    /// </summary>
    public class GMessagePack
    {
        private readonly int offset;
        private readonly string continuation;
        private readonly GMessage[] messages;
        private readonly GSubscription subscription;

        /// <summary>
        /// Only code inside this assembly builds pages; the array is stored as given, so whoever
        /// holds it shares it with this page.
        /// </summary>
        internal GMessagePack(int offset, string continuation, GMessage[] messages, GSubscription subscription)
        {
            this.offset = offset;
            this.continuation = continuation;
            this.messages = messages;
            this.subscription = subscription;
        }

        internal int Offset
        {
            get { return offset; }
        }

        internal string Continuation
        {
            get { return continuation; }
        }

        /// <summary>
        /// Messages on this page.
        /// </summary>
        public GMessage[] Messages
        {
            // Returns the stored array itself, so changing an element here changes it for every
            // reader of this page.
            get { return messages; }
        }

        /// <summary>
        /// The subscription, for use as a continuation source.
        /// </summary>
        public GSubscription Subscription
        {
            get { return subscription; }
        }

        /// <summary>
        /// Determines if there's another page of messages available.
        /// </summary>
        /// <returns>True if more messages are available.</returns>
        public bool HasMoreMessages()
        {
            // A null or empty continuation marks the last page, so both count as no further page
            // being available.
            return !String.IsNullOrEmpty(continuation);
        }
    }
}
