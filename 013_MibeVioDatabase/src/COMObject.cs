/*
 * Wraps an object, typically a COM object, for late-bound use by name through reflection's
 * InvokeMember on the runtime type captured at construction. Instances come from CreateObject,
 * which activates a type from a ProgID, or SetObject, which wraps an existing object; both return
 * null rather than wrap nothing. The typed getters convert the result of GetProperty.
 */
using System;
using System.Reflection;

namespace MibeVio.Database 
{
    public class COMObject
    {
        protected object  object_late;
        protected Type type;

        /// <param name="progid"></param>
        /// <returns></returns>
        public static COMObject CreateObject(string progid)
        {
            Type progType = Type.GetTypeFromProgID(progid);
            // An unregistered ProgID yields no type, so null is returned instead of an exception.
            if (progType == null) return null;

            object obj = Activator.CreateInstance(progType);

            if (obj != null)
            {
                return new COMObject(obj);
            }
            else
            {
                return null;
            }
        }
       
        /// <param name="object_late"></param>
        /// <returns></returns>
        public static COMObject SetObject(object object_late)
        {
            if (object_late == null) return null;

            return new COMObject(object_late);
        }

        /// <returns></returns>
        public object ToObject()
        {
            return object_late;
        }

        protected COMObject(object object_late)
        {
            this.object_late = object_late;
            // The runtime type is captured once and reused for every property and method call.
            type = this.object_late.GetType();
        }

        /// <param name="name"></param>
        /// <param name="value"></param>
        public object SetProperty(string name, object value)
        {
            object[] args = new object[1];
            // SetProperty passes the value as a one-element argument array, as InvokeMember
            // expects.
            args[0] = value;

            return type.InvokeMember(name, BindingFlags.SetProperty, null, object_late, args);            
        }

        /// <param name="name"></param>
        public object GetProperty(string name)
        {
            return type.InvokeMember(name, BindingFlags.GetProperty, null, object_late, null);            
        }

        public string GetPropertyString(string name)
        {
            object obj = GetProperty(name);
            
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                // A null property value comes back as an empty string.
                return "";
            }           
        }

        public int GetPropertyInt32(string name)
        {
            // Convert.ToInt32 turns a null result into 0; ToBoolean below turns null into false.
            return Convert.ToInt32(GetProperty(name));            
        }

        public bool GetPropertyBoolean(string name)
        {
            return Convert.ToBoolean(GetProperty(name));            
        }

        /// <param name="method"></param>
        public object Invoke(string method)
        {
            return Invoke(method, null);
        }

        /// <param name="method"></param>
        /// <param name="args"></param>
        public object Invoke(string method, object [] args)
        {
            try
            {
                return type.InvokeMember(method, BindingFlags.InvokeMethod, null, object_late, args);                
            }

            catch (TargetInvocationException e)
            {
                // The wrapped exception is thrown so callers see the error raised by the COM
                // method itself.
                throw e.InnerException;
            }                                               
        }

        public override string ToString()
        {
            return object_late.ToString();
        }
    }
}
