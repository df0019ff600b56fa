// Stand-in for the suite's web server: answers the SOAP calls of the proxies in
// TellaLin.WebServicesClient.Generic (document/literal, wrapped) on 127.0.0.1 by handing each
// to the project's own local services on a local SQLite database. The TpAuthentication header
// must name the alias and the MD5 of the password it is set up with. An error, and a member with
// no local implementation, is answered with a SOAP fault that carries the serialized exception.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using AraCrypt;
using TellaLin.Dao;
using TellaLin.Facade;
using TellaLin.Interfaces.Core;

namespace TellaLin.WebServer
{
	public class SoapServer : IDisposable
	{
		private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private readonly HttpListener listener = new HttpListener();
		private readonly ITellaLinConnection connection;
		private readonly string dbAlias;
		private readonly string passwordMd5;

		/// <summary>Serves the database file on 127.0.0.1:port for the alias and its password.</summary>
		public SoapServer(int port, string database, string dbAlias, string password)
		{
			TellaLinConnection local = new TellaLinConnection();
			local.TpDatabaseType = TpDatabaseType.SQLite;
			local.ConnectionString = database;
			this.connection = local;
			this.dbAlias = dbAlias;
			this.passwordMd5 = Md5Crypt.ComputeHash(password);
			this.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			this.listener.Start();
			Thread thread = new Thread(this.Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public static void Main(string[] args)
		{
			int port = int.Parse(ConfigurationManager.AppSettings["Port"]);
			using (new SoapServer(port, ConfigurationManager.AppSettings["Database"], ConfigurationManager.AppSettings["DbAlias"], ConfigurationManager.AppSettings["Password"]))
			{
				Console.WriteLine("Serving " + ConfigurationManager.AppSettings["Database"] + " on http://127.0.0.1:" + port + "/ ; Ctrl+C ends.");
				Thread.Sleep(Timeout.Infinite);
			}
		}

		public void Dispose()
		{
			this.listener.Close();
		}

		private void Serve()
		{
			while (this.listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = this.listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { this.Answer(context); });
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string response;
			try
			{
				response = this.Call(context.Request);
				context.Response.StatusCode = 200;
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException)
					e = e.InnerException;
				response = Fault(e);
				context.Response.StatusCode = 500;
			}
			byte[] body = Encoding.UTF8.GetBytes(response);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		private string Call(HttpListenerRequest request)
		{
			string service = Path.GetFileNameWithoutExtension(request.Url.AbsolutePath);
			Type proxy = typeof(TellaLin.WebServicesClient.Generic.UserService).Assembly.GetType("TellaLin.WebServicesClient.Generic." + service, true);
			string action = (request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
			MethodInfo method = null;
			SoapDocumentMethodAttribute soap = null;
			foreach (MethodInfo candidate in proxy.GetMethods())
			{
				SoapDocumentMethodAttribute attribute = (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(candidate, typeof(SoapDocumentMethodAttribute));
				if (attribute != null && attribute.Action == action)
				{
					method = candidate;
					soap = attribute;
				}
			}
			if (method == null)
				throw new MethodNotAvailableException(action, "SOAPAction", service);

			XmlDocument envelope = new XmlDocument();
			envelope.Load(request.InputStream);
			XmlNamespaceManager names = new XmlNamespaceManager(envelope.NameTable);
			names.AddNamespace("soap", Soap);
			names.AddNamespace("tp", soap.RequestNamespace);
			this.Authenticate(envelope.SelectSingleNode("/soap:Envelope/soap:Header/tp:TpAuthentication", names));
			XmlNode wrapper = envelope.SelectSingleNode("/soap:Envelope/soap:Body/tp:" + method.Name, names);

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].IsOut)
					continue;
				XmlNode element = wrapper.SelectSingleNode("tp:" + parameters[i].Name, names);
				if (element != null)
					values[i] = new XmlSerializer(parameters[i].ParameterType, new XmlRootAttribute(parameters[i].Name) { Namespace = soap.RequestNamespace }).Deserialize(new XmlNodeReader(element));
			}

			object result = this.Invoke(service, method, values);

			StringBuilder text = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				writer.WriteStartElement("soap", "Envelope", Soap);
				writer.WriteStartElement("soap", "Body", Soap);
				writer.WriteStartElement(method.Name + "Response", soap.ResponseNamespace);
				if (method.ReturnType != typeof(void))
					Write(writer, method.Name + "Result", soap.ResponseNamespace, method.ReturnType, result);
				for (int i = 0; i < parameters.Length; i++)
				{
					if (parameters[i].IsOut)
						Write(writer, parameters[i].Name, soap.ResponseNamespace, parameters[i].ParameterType.GetElementType(), values[i]);
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			return text.ToString();
		}

		private void Authenticate(XmlNode header)
		{
			string alias = header == null ? null : header["WebId", header.NamespaceURI] == null ? null : header["WebId", header.NamespaceURI].InnerText;
			string md5 = header == null || header["WebPwdMd5", header.NamespaceURI] == null ? null : header["WebPwdMd5", header.NamespaceURI].InnerText;
			if (alias != this.dbAlias || !string.Equals(md5, this.passwordMd5, StringComparison.OrdinalIgnoreCase))
				throw new TellaLinException("The database alias or its password is wrong.");
		}

		/// <summary>
		/// Calls the member of the same name of the local service that Factory hands out, with
		/// the server's connection first where the member takes one; out values are put back.
		/// </summary>
		private object Invoke(string service, MethodInfo proxyMethod, object[] values)
		{
			PropertyInfo property = typeof(Factory).GetProperty(service);
			if (property == null)
				throw new MethodNotAvailableException(proxyMethod.Name, "Service", service);
			object target = property.GetValue(null, null);
			foreach (MethodInfo method in property.PropertyType.GetMethods())
			{
				ParameterInfo[] parameters = method.GetParameters();
				bool withConnection = parameters.Length > 0 && parameters[0].ParameterType == typeof(ITellaLinConnection);
				if (method.Name != proxyMethod.Name || parameters.Length != values.Length + (withConnection ? 1 : 0))
					continue;
				object[] arguments = new object[parameters.Length];
				int offset = withConnection ? 1 : 0;
				if (withConnection)
					arguments[0] = this.connection;
				for (int i = 0; i < values.Length; i++)
					arguments[i + offset] = Convert(values[i], parameters[i + offset].ParameterType);
				object result = method.Invoke(target, arguments);
				for (int i = 0; i < values.Length; i++)
					values[i] = arguments[i + offset];
				return result;
			}
			throw new MethodNotAvailableException(proxyMethod.Name, "Service", service);
		}

		/// <summary>An array handed in for a list is made a list of the element type.</summary>
		private static object Convert(object value, Type type)
		{
			if (value is Array && type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (Array)value)
					list.Add(item);
				return list;
			}
			return value;
		}

		private static void Write(XmlWriter writer, string name, string ns, Type type, object value)
		{
			if (value is IDictionary)
				value = ((IDictionary)value).Values;
			if (type.IsArray && value is IEnumerable && !type.IsInstanceOfType(value))
			{
				ArrayList items = new ArrayList();
				foreach (object item in (IEnumerable)value)
					items.Add(item);
				value = items.ToArray(type.GetElementType());
			}
			XmlSerializerNamespaces none = new XmlSerializerNamespaces();
			none.Add(string.Empty, ns);
			new XmlSerializer(type, new XmlRootAttribute(name) { Namespace = ns }).Serialize(writer, value, none);
		}

		private static string Fault(Exception exception)
		{
			string serialized;
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, exception);
				serialized = System.Convert.ToBase64String(stream.ToArray());
			}
			return "<soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
				+ System.Security.SecurityElement.Escape(exception.Message) + "</faultstring><detail><Serialized>" + serialized + "</Serialized></detail></soap:Fault></soap:Body></soap:Envelope>";
		}
	}
}
