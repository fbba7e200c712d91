// STAND-IN for the production server (the web service that 012's ProductionService_IscusNG calls).
// It answers the three operations the service GUI uses, SOAP 1.1 document/literal, on the address
// given as its first argument (default http://127.0.0.1:18012/): GetTime (this machine's clock),
// GetMachineIdentifier (opens a submission folder for the serial number under the store folder, the
// second argument, and returns its name) and UploadDBPart (reads the uploaded table, a DataSet named
// by the identifier, and stores it in that submission's folder; "" means stored, other text is the
// reason it was not).
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ProductionService
{
	public class ProductionServer
	{
		const string SOAP_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";
		const string SERVICE_NAMESPACE = "http://webservices.example/IscusNG/production";

		HttpListener theListener = new HttpListener();
		string theStoreFolder;

		public ProductionServer(string prefix, string storeFolder)
		{
			theListener.Prefixes.Add(prefix);
			theStoreFolder = storeFolder;
			Directory.CreateDirectory(storeFolder);
		}

		public void Start()
		{
			theListener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		static void Main(string[] args)
		{
			ProductionServer server = new ProductionServer(args.Length > 0 ? args[0] : "http://127.0.0.1:18012/",
				args.Length > 1 ? args[1] : "ProductionStore");
			server.Start();
			Console.WriteLine("Production service stand-in listening until it is stopped.");
			Thread.Sleep(Timeout.Infinite);
		}

		void Serve()
		{
			while (theListener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = theListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string response;
				try
				{
					XmlDocument request = new XmlDocument();
					request.Load(context.Request.InputStream);
					XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SOAP_NAMESPACE)[0].FirstChild;
					response = Envelope(string.Format("<{0}Response xmlns=\"{1}\"><{0}Result>{2}</{0}Result></{0}Response>",
						call.LocalName, SERVICE_NAMESPACE, System.Security.SecurityElement.Escape(Answer(call))));
					context.Response.StatusCode = 200;
				}
				catch (Exception e)
				{
					response = Envelope(string.Format("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>{0}</faultstring></soap:Fault>",
						System.Security.SecurityElement.Escape(e.Message)));
					context.Response.StatusCode = 500;
				}
				byte[] body = Encoding.UTF8.GetBytes(response);
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		string Answer(XmlElement call)
		{
			switch (call.LocalName)
			{
				case "GetTime":
					return XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);
				case "GetMachineIdentifier":
					string machineIdentifier = string.Format("{0}_{1:yyyyMMdd_HHmmss}", Parameter(call, "serialNo"), DateTime.Now);
					Directory.CreateDirectory(Path.Combine(theStoreFolder, machineIdentifier));
					return machineIdentifier;
				case "UploadDBPart":
					return StorePart(Convert.FromBase64String(Parameter(call, "xmlArray")));
			}
			throw new ApplicationException("Unknown operation " + call.LocalName);
		}

		/// <summary>
		/// The part is one table in a DataSet named by the machine identifier, as UTF-16 XML with its
		/// schema; it is kept as received, under the submission's folder and the table's name.
		/// </summary>
		string StorePart(byte[] xmlArray)
		{
			string xml = Encoding.Unicode.GetString(xmlArray);
			DataSet part = new DataSet();
			try
			{
				part.ReadXml(new StringReader(xml), XmlReadMode.ReadSchema);
			}
			catch (Exception e)
			{
				return "Not a database part: " + e.Message;
			}
			string folder = Path.Combine(theStoreFolder, part.DataSetName);
			if (!Directory.Exists(folder))
				return "Unknown machine identifier " + part.DataSetName;
			if (part.Tables.Count != 1)
				return string.Format("{0} tables in one part", part.Tables.Count);
			File.WriteAllText(Path.Combine(folder, part.Tables[0].TableName + ".xml"), xml, Encoding.Unicode);
			return "";
		}

		static string Parameter(XmlElement call, string name)
		{
			XmlNodeList nodes = call.GetElementsByTagName(name, SERVICE_NAMESPACE);
			if (nodes.Count == 0)
				throw new ApplicationException("Missing parameter " + name);
			return nodes[0].InnerText;
		}

		static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SOAP_NAMESPACE + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}
	}
}
