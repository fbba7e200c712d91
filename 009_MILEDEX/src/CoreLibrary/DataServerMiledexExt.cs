using System;
using System.Xml;

using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.CoreLibrary {
	/// <summary>
	/// The extended MILEDEX protocol: the documents of the XML client, where each MD measurement
	/// also carries the vial number and the operator that the XML client reads but leaves out.
	/// </summary>
	internal class DataServerMiledexExt : DataServerXML
	{
		internal DataServerMiledexExt(string remoteClient, int port) : base(remoteClient, port)
		{
		}

		public override ExportProtocolEnum GetExportProtocol()
		{
			return ExportProtocolEnum.MILEDEXExt;
		}

		/// <summary>
		/// The base builder leaves MDMeasurement open, so these two land inside it. args[10] is
		/// vialNr and args[11] operatorIdentity, in the order SendMDMeasurement packs them.
		/// </summary>
		protected override void DoBuildMDMeasurementMessage(XmlTextWriter xWtr, object[] args)
		{
			base.DoBuildMDMeasurementMessage(xWtr, args);
			xWtr.WriteElementString("VialNr", XmlConvert.ToString((int)args[10]));
			xWtr.WriteElementString("Operator", (string)args[11]);
		}
	}
}
