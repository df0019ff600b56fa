/*
 * Turns a SOAP fault into an exception for the caller. The fault's detail node may carry base64
 * text in a Serialized child. That text is decoded and read back with a BinaryFormatter whose
 * binder admits only exception types, primitives, enums, strings and a few value types. When there
 * is no such text, reading is refused, or the object is not an Exception, the caller gets a
 * TellaLinException holding the fault's message.
 */
namespace TellaLin.WebServicesClient.Core
{
    using System;
    using System.IO;

    #region Using directives

    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web.Services.Protocols;
    using System.Xml;
    using TellaLin.Interfaces.Core;

    #endregion

    public static class SoapHelper
    {
        /// <summary>
        /// Never returns null: it gives either the rebuilt exception or a new TellaLinException
        /// with the fault message.
        /// </summary>
        public static Exception SolveSoapException(SoapException exception)
        {
            Exception exc = DeserializeException(exception.Detail);
            if (exc != null)
            {
                return exc;
            }
            else
            {
                return new TellaLinException(exception.Message);
            }
        }

        #region Private Members

        private static string GetNodeText(XmlNode parent, string nodeName)
        {
            // A null parent, such as a fault without detail, and a missing child both yield an
            // empty string rather than null.
            XmlNode node = parent == null ? null : parent.SelectSingleNode(nodeName);
            if (node == null)
            {
                return string.Empty;
            }

            return node.InnerText;
        }

        private static Exception DeserializeException(XmlNode detailNode)
        {
            string serialized = GetNodeText(detailNode, "Serialized");
            if (string.IsNullOrEmpty(serialized))
            {
                return null;
            }
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Binder = new ExceptionTypeBinder();
            byte[] objectBytes = Convert.FromBase64String(serialized);
            using (MemoryStream objectStream = new MemoryStream(objectBytes))
            {
                try
                {
                    // A type the binder refuses surfaces as a SerializationException and gives
                    // null. An object that is not an Exception also gives null through the as
                    // cast. Errors outside the try, such as a FormatException from the base64
                    // conversion above, reach the caller.
                    return serializer.Deserialize(objectStream) as Exception;
                }
                catch (SerializationException)
                {
                    return null;
                }
            }
        }

        private sealed class ExceptionTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes GetType return null for an unknown type instead of throwing,
                // so unknown and disallowed types get the same refusal below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsPermitted(type))
                {
                    throw new SerializationException("Unexpected type in exception detail: " + typeName);
                }

                return type;
            }

            private static bool IsPermitted(Type type)
            {
                // Arrays are judged by their innermost element type, so string[][] is checked as
                // string.
                while (type.IsArray)
                {
                    type = type.GetElementType();
                }

                // The two dictionary types are compared by full name because they are not public
                // and cannot be written with typeof.
                return typeof(Exception).IsAssignableFrom(type)
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(Guid)
                    || type == typeof(DateTime)
                    || type == typeof(TimeSpan)
                    || type.FullName == "System.Collections.ListDictionaryInternal"
                    || type.FullName == "System.Collections.ListDictionaryInternal+DictionaryNode";
            }
        }
        #endregion
    }

}
