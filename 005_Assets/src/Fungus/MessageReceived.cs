/*
 * An event handler that runs its block when a sent Fungus message matches the configured message
 * text. It is hidden from the component menu.
 */
using System;
using Fungus;
using UnityEngine;

namespace Fungus
{
    [EventHandlerInfo("",
        "Message Received",
        "The block will execute when the specified message is received from a Send Message command.")]
    [AddComponentMenu("")]
    public class MessageReceived : EventHandler
    {
        [Tooltip("Fungus message to listen for")]
        [SerializeField] protected String message = String.Empty;

        public void OnSendFungusMessage(string message)
        {
            // The comparison is exact and case-sensitive, so with the field left empty, only an
            // empty message triggers the block.
            if (this.message == message)
            {
                ExecuteBlock();
            }
        }

        /// <summary>
        /// The editor summary shows just the listened-for message.
        /// </summary>
        public override string GetSummary()
        {
            return message;
        }
    }
}
