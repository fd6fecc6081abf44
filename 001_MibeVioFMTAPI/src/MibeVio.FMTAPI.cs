/*
 * Defines the exception type for this layer. It carries a message id whose display text is looked
 * up in the "MibeVio.FMTAPI.Resource" resources of the exception's assembly, falling back to the
 * raw key when no text is found.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using MibeVio.Types;
using UmsToolBox;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEFMTAPIException : Exception
    {
        /// <summary>
        /// These constants are the message ids passed to the constructor and combined into resource
        /// keys by Message.
        /// </summary>
        public const string ProductAlreadyExists = "ProductAlreadyExists";
        public const string ProjectAlreadyExists = "ProjectAlreadyExists";
        public const string FamilyAlreadyExists = "FamilyAlreadyExists";
        public const string WorkAlreadyExists = "WorkAlreadyExists";
        public const string LicenseExpired = "LicenseExpired";
        public const string LicenseNotRegistered = "LicenseNotRegistered";
        private string m_messageId;

        public BLEFMTAPIException()
        {
        }

        public BLEFMTAPIException(string messageId)
        {
            m_messageId = messageId;
        }

        private string GetString(string id)
        {
            // Resources are read from the assembly that defines the exception's runtime type.
            ResourceManager rm = new System.Resources.ResourceManager("MibeVio.FMTAPI.Resource", this.GetType().Assembly);
            if (rm != null)
            {
                string result = rm.GetString(id);
                // A missing or empty resource string returns the key itself, so an untranslated
                // message shows its lookup key.
                if (result != null && result.Length > 0)
                {
                    return result;
                }
                else
                {
                    return id;
                }
            }
            return id;
        }

        public override string Message
        {
            get
            {
                // ProjectAlreadyExists looks up "exception.ProjectAlreadyExists". The
                // parameterless constructor leaves the id null, which gives the key "exception.".
                return GetString("exception." + m_messageId);
            }
        }

        public override string Source
        {
            get
            {
                // Source comes from the "source" resource entry, or is the word "source" when no
                // entry exists.
                return GetString("source");
            }
        }

    }
}
