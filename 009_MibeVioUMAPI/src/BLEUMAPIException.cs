/*
 * Exception whose message text is looked up in the MibeVio.UMAPI.Resource1 resources by message
 * id, falling back to the id itself.
 */
using System;
using System.Resources;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// The exception for UMAPI related errors.
    /// </summary>
    public class BLEUMAPIException : Exception
    {
        public const string  ProfileDoesntExist = "ProfileDoesntExist";

        private string m_messageId;

        // Construction
        public BLEUMAPIException(string messageId)
        {
            m_messageId = messageId;
        }

        /// <summary>
        /// Error codes become a hex id, so 255 gives "0x000000FF"; negative codes show their 32-bit
        /// two's-complement form.
        /// </summary>
        public BLEUMAPIException(int code)
        {
            m_messageId = "0x" + string.Format("{0:X8}", code);
        }

        // Implementation
        private string GetString(string id)
        {
            ResourceManager resourceManager =
                new ResourceManager("MibeVio.UMAPI.Resource1", GetType().Assembly);
            if (resourceManager != null)
            {
                string message = resourceManager.GetString(id);
                if (message != null && message.Length > 0)
                {
                    return message;
                }
            }
            // A missing or empty entry returns the id unchanged.
            return id;
        }

        // Overrides and properties
        public override string Message
        {
            get { return GetString(m_messageId); }
        }

        public override string Source
        {
            // Source is also read from the resources, under the key "source".
            get { return GetString("source"); }
        }
    }
}
