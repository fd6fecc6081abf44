/*
 * An exception whose Message comes from the MibeVio.Fentelin.Resource resources of its own
 * assembly, looked up under the prefix exception. followed by the id passed in; the three
 * constants are ids for it.
 */
using System;
using System.Resources;
using System.Text;

namespace MibeVio.Fentelin
{
    /// <summary>
    /// Exceptions du BLEFentelin
    /// </summary>
    public class BLEFentelinException : Exception
    {
        public const string TableAlreadyExists = "TableAlreadyExists";
        public const string ColumnAlreadyExists = "ColumnAlreadyExists";
        public const string MappingAlreadyExists = "MappingAlreadyExists";

        private string message;

        public BLEFentelinException(string messageId)
        {
            // For TableAlreadyExists the key is exception.TableAlreadyExists; if the resource has
            // no text or only an empty one, the key itself becomes the message.
            string id = "exception." + messageId;
            message = id;
            ResourceManager manager = new ResourceManager("MibeVio.Fentelin.Resource", this.GetType().Assembly);
            if (manager != null)
            {
                string msg = manager.GetString(id);
                if (msg != null && msg.Length > 0)
                {
                    message = msg;
                }
            }
        }

        public override string Message
        {
            get { return message; }
        }
    }
}
