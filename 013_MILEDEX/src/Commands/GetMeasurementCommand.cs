/*
 * Measurement request and reply holding NoOfReadings paired value and time samples from one
 * measurement source. The arrays travel as repeated V and T elements through EncodeSpecial and
 * DecodeSpecial.
 */
using System;
using System.Xml;

namespace MILEDEX.Commands {
	public class GetMeasurementCommand : Command {
		/// <summary>
		/// Setting a new count reallocates both arrays empty, which keeps Values.Length,
		/// Times.Length and NoOfReadings equal. Setting the same count keeps the existing arrays
		/// and their contents.
		/// </summary>
		public uint NoOfReadings {
			get {
				return _noOfReadings;
			}
			set {
				if (value == _noOfReadings)
					return;
				this.Values = new uint[value];
				this.Times = new uint[value];
				_noOfReadings = value;
			}
		}

		private uint _noOfReadings = 1;
		public uint[] Values = new uint[1];
		public uint[] Times = new uint[1];
		public MeasurementSource theMeasurementSource;

		/// <summary>
		/// dest's NoOfReadings is set first, so its arrays are as long as this one's before the
		/// copy loop runs.
		/// </summary>
		protected override void AssignTo(Command dest) {
			((dest as GetMeasurementCommand)).NoOfReadings = this._noOfReadings;
			for (int i = 0; i < this.Values.Length; i++) {
				((dest as GetMeasurementCommand)).Values[i] = this.Values[i];
				((dest as GetMeasurementCommand)).Times[i] = this.Times[i];
			}
			((dest as GetMeasurementCommand)).theMeasurementSource = this.theMeasurementSource;
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "Values") {
				XmlDocument xmldoc = new XmlDocument();
				// The inner XML is a run of sibling elements, so it is wrapped in a root D element
				// to parse. For example, <V>5</V><V>7</V> gives NoOfReadings 2 and Values {5, 7}.
				xmldoc.LoadXml("<D>" + theValue + "</D>");
				XmlElement doc = xmldoc.DocumentElement;
				this.NoOfReadings = (uint)doc.ChildNodes.Count;
				for (int i = 0; i < this.NoOfReadings; i++) {
					XmlNode childNode = doc.ChildNodes[i];
					this.Values[i] = uint.Parse(childNode.InnerText);
				}
				return;
			}
			if (fieldName == "Times") {
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml("<D>" + theValue + "</D>");
				XmlElement doc = xmldoc.DocumentElement;
				// When Times has the same count as Values, the resize does nothing and already
				// decoded values survive; a different count clears Values.
				this.NoOfReadings = (uint)doc.ChildNodes.Count;
				for (int i = 0; i < this.NoOfReadings; i++) {
					XmlNode childNode = doc.ChildNodes[i];
					this.Times[i] = uint.Parse(childNode.InnerText);
				}
				return;
			}
			if (fieldName == "theMeasurementSource") {
				this.theMeasurementSource =
					MeasurementSourceDecoder.DecodeMeasurementSource(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}

		/// <summary>
		/// Assumes an empty value
		/// Values or Times must exist as fieldnames
		/// </summary>
		/// <param name="xWtr"></param>
		/// <returns></returns>
		internal override void EncodeSpecial(XmlTextWriter xWtr, String fieldName) {
			if (fieldName == "Values") {
				foreach (uint u in this.Values) {
					xWtr.WriteElementString("V", XmlConvert.ToString(u));
				}
				return;
			}
			if (fieldName == "Times") {
				foreach (uint t in this.Times) {
					xWtr.WriteElementString("T", XmlConvert.ToString(t));
				}
				return;
			}
			base.EncodeSpecial(xWtr, fieldName);
		}
	}
}
