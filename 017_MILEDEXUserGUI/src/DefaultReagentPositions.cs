/*
 * Keeps a shared table of eight default reagent names, one per 1-based bottle position, and
 * converts between those names, bottle-info objects and reagent enum values. Every member works on
 * the single static Content array, so changes made through any method or instance are seen
 * everywhere. UpdateAbstractBottleInfo and the SetDefaultContent overloads write the table, and
 * GetDefaultAbstractBottleInfo builds a fresh bottle object from a slot's name. WriteXML and
 * ReadXML save and restore the whole table as an XML file in a given directory.
 */
using System;
using System.IO;
using System.Xml;

using MILEDEX.ViewLibrary.DataClasses;

namespace MILEDEX.UserGUI
{
	public class DefaultReagentPositions
	{
		/// <summary>
		/// Reading here fills the static table, not per-instance state; with outsideUSA false the
		/// built-in names stay in place.
		/// </summary>
		public DefaultReagentPositions(bool outsideUSA)
		{
			if(outsideUSA) ReadXML(@"\NAND Store\");
		}

		/// <summary>
		/// Index i holds the name for position i+1, so position 6 starts as "Calibrator1". An empty
		/// string marks a cleared slot.
		/// </summary>
		public static string[] Content = {"Glucose","Lactate","Pyruvate","Glycerol","Glutamate",
											 "Calibrator1","AutoControlLow","AutoControlHigh"};

		private static DefaultReagentPositions uniqueInstance;
		/// <summary>
		/// Only the first call creates the instance, so only that call's flag decides whether the
		/// XML file is read.
		/// </summary>
		public static DefaultReagentPositions GetUniqueInstance(bool outsideUSA)
		{
			if (uniqueInstance == null)
			{
				uniqueInstance = new DefaultReagentPositions(outsideUSA);
			}
			return uniqueInstance;
		}

		/// <summary>
		/// Positions outside 1..Content.Length are ignored. A null bottle clears the slot to "",
		/// and a bottle whose code matches no case leaves the slot as it was.
		/// </summary>
		public static void UpdateAbstractBottleInfo(AbstractBottleInfo abi, int position)
		{
			if ((position > 0) && ( position <= Content.Length))
			{
				if (abi == null)
					Content[position-1] = "";
				else if (abi is BottleInfo_ReagentComposite)
				{

					// Maps each composite code to the short name that GetDefaultAbstractBottleInfo
					// turns back into the same code, e.g. "LactateReagentComposite" becomes
					// "Lactate".
					switch (((BottleInfo_ReagentComposite)abi).SolutionIDCode)
					{
						case "GlucoseReagentComposite":
							Content[position-1] = "Glucose";
							break;
						case "LactateReagentComposite":
							Content[position-1] = "Lactate";
							break;
						case "PyruvateReagentComposite":
							Content[position-1] = "Pyruvate";
							break;
						case "GlycerolReagentComposite":
							Content[position-1] = "Glycerol";
							break;
						case "GlutamateReagentComposite":
							Content[position-1] = "Glutamate";
							break;
						case "UreaReagentComposite":
							Content[position-1] = "Urea";
							break;
						default:
							break;
					}

				}
				else if (abi is BottleInfo_AutoControl)
				{
					switch (((BottleInfo_AutoControl)abi).SolutionIDCode)
					{
						case "AutoControlLow":
							Content[position-1] = "AutoControlLow";
							break;
						case "AutoControlHigh":
							Content[position-1] = "AutoControlHigh";
							break;
						case "AutoControlMedium":
							Content[position-1] = "AutoControlMedium";
							break;
						default:
							break;
					}
				}
				else if (abi is BottleInfo_Calibrator)
				{
					// Every calibrator bottle is stored as "Calibrator1", whatever its own code
					// is.
					Content[position-1] = "Calibrator1";
				}
			}
		}

		/// <summary>
		/// Returns a new object on each call, so callers can change it without touching the table.
		/// Out-of-range positions, cleared slots and unknown names give null. Example: position 6
		/// at its default gives a BottleInfo_Calibrator with code "Calibrator1".
		/// </summary>
		public static AbstractBottleInfo GetDefaultAbstractBottleInfo(int position)
		{
			if ((position > 0) && ( position <= Content.Length))
			{
				switch (Content[position-1])
				{
					case "Glucose":
						AbstractBottleInfo abiGlucose = new BottleInfo_ReagentComposite();
						abiGlucose.SolutionIDCode = "GlucoseReagentComposite";
						((BottleInfo_ReagentComposite)abiGlucose).analyteCode = "Glucose";
						return abiGlucose;							
					case "Lactate":
						AbstractBottleInfo abiLactate = new BottleInfo_ReagentComposite();
						abiLactate.SolutionIDCode = "LactateReagentComposite";
						((BottleInfo_ReagentComposite)abiLactate).analyteCode = "Lactate";
						return abiLactate;	
					case "Pyruvate":
						AbstractBottleInfo abiPuruvate = new BottleInfo_ReagentComposite();
						abiPuruvate.SolutionIDCode = "PyruvateReagentComposite";
						((BottleInfo_ReagentComposite)abiPuruvate).analyteCode = "Pyruvate";
						return abiPuruvate;	
					case "Glycerol":
						AbstractBottleInfo abiGlycerol = new BottleInfo_ReagentComposite();
						abiGlycerol.SolutionIDCode = "GlycerolReagentComposite";
						((BottleInfo_ReagentComposite)abiGlycerol).analyteCode = "Glycerol";
						return abiGlycerol;	
					case "Glutamate":
						AbstractBottleInfo abiGlutamate = new BottleInfo_ReagentComposite();
						abiGlutamate.SolutionIDCode = "GlutamateReagentComposite";
						((BottleInfo_ReagentComposite)abiGlutamate).analyteCode = "Glutamate";
						return abiGlutamate;	

					case "Calibrator1":
						AbstractBottleInfo abiCalibrator = new BottleInfo_Calibrator();
						abiCalibrator.SolutionIDCode = "Calibrator1";
						return abiCalibrator;
					case "AutoControlLow":
						AbstractBottleInfo abiAutoControlLow = new BottleInfo_AutoControl();						
						abiAutoControlLow.SolutionIDCode = "AutoControlLow";
						return abiAutoControlLow;
					case "AutoControlMedium":
						AbstractBottleInfo abiAutoControlMedium = new BottleInfo_AutoControl();							
						abiAutoControlMedium.SolutionIDCode = "AutoControlMedium";
						return abiAutoControlMedium;
					case "AutoControlHigh":
						AbstractBottleInfo abiAutoControlHigh = new BottleInfo_AutoControl();						
						abiAutoControlHigh.SolutionIDCode = "AutoControlHigh";
						return abiAutoControlHigh;	
					case "Urea":
						AbstractBottleInfo abiUrea = new BottleInfo_ReagentComposite();
						abiUrea.SolutionIDCode = "UreaReagentComposite";
						((BottleInfo_ReagentComposite)abiUrea).analyteCode = "Urea";
						return abiUrea;						
					default:
						return null;
				}
			}
			else return null;
		}

		public static string GetDefaultContent(int position)
		{
			// The string returned is the live table entry and may be "" for a cleared slot; null
			// means the position is out of range.
			if ((position > 0) && ( position <= Content.Length))
			{
				return Content[position-1];
			}
			return null;
		}

		public static void SetDefaultContent(int position, MILEDEX.WinCEControls.EnumReagentType ert)
		{
			// ControlNormal is stored as "AutoControlMedium", the name that
			// GetDefaultAbstractBottleInfo recognises. Enum values without a case leave the table
			// unchanged.
			switch (ert)
			{
				case MILEDEX.WinCEControls.EnumReagentType.Glucose:
					SetDefaultContent(position, "Glucose");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Lactate:
					SetDefaultContent(position, "Lactate");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Pyruvate:
					SetDefaultContent(position, "Pyruvate");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Glycerol:
					SetDefaultContent(position, "Glycerol");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Glutamate:
					SetDefaultContent(position, "Glutamate");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Urea:
					SetDefaultContent(position, "Urea");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.ControlLow:
					SetDefaultContent(position, "AutoControlLow");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.ControlNormal:
					SetDefaultContent(position, "AutoControlMedium");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.ControlElevated:
					SetDefaultContent(position, "AutoControlHigh");
					break;
				case MILEDEX.WinCEControls.EnumReagentType.Calibrator:
					SetDefaultContent(position, "Calibrator1");
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Stores the string as given, without checking it against known names, so an unrecognised
		/// name later makes GetDefaultAbstractBottleInfo return null.
		/// </summary>
		public static void SetDefaultContent(int position, string content)
		{
			if ((position > 0) && ( position <= Content.Length))
			{
				Content[position-1] = content;
			}
		}

		private const string XmlFile = "DefaultReagentPositions.xml";

		/// <summary>
		/// Writes UTF-16 indented XML with a root DefaultReagentPositions and one Position element
		/// per slot, holding its 1-based number and its name. Returns false when the writer cannot
		/// be created, for example if the directory does not exist.
		/// </summary>
		public static bool WriteXML(string thePath)
		{
			bool retVal = false;
			string completePath = Path.Combine(thePath, XmlFile);
			// The old file is deleted first, and the loop pumps window messages until it is gone
			// before a new file is created.
			if (File.Exists(completePath)) File.Delete(completePath);
			while (File.Exists(completePath))
			{
				System.Windows.Forms.Application.DoEvents();
			}
			try
			{
				XmlTextWriter writer = new XmlTextWriter(completePath, System.Text.Encoding.Unicode);
				try
				{
					System.Windows.Forms.Application.DoEvents();
					writer.WriteStartDocument();
					writer.Formatting = Formatting.Indented;
					writer.WriteStartElement("DefaultReagentPositions");

					for(int i = 0; i < Content.Length; i++)
					{
						writer.WriteStartElement("Position");
						writer.WriteElementString("thePosition",(i+1).ToString());
						writer.WriteElementString("Content",Content[i]);
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
					writer.WriteEndDocument();
				}
				finally
				{
					writer.Close();
					retVal = true;
				}
			}

			catch(Exception exc)
			{
				// intetionally empty - not at the moment at least....
			}

			return retVal;
		}

		/// <summary>
		/// Reads the format written by WriteXML back into the table. Returns false when the file
		/// cannot be opened or parsed; once it loads, the result is true even if some entries are
		/// skipped.
		/// </summary>
		public static bool ReadXML(string thePath)
		{
			bool retVal = false;
			string completePath = Path.Combine(thePath, XmlFile);
			XmlDocument doc = new XmlDocument();
			try
			{
				XmlTextReader reader = new XmlTextReader(completePath);
				// With no resolver, the reader fetches no external entities or DTDs while loading.
				reader.XmlResolver = null;
				doc.Load(reader);
				try
				{
					int thePosition = 0;
					string theContent;
					try
					{
						XmlNode docNode = doc.DocumentElement;
						XmlNodeList topNodeList = docNode.ChildNodes;
						//iterates through a node's descendent nodes, in this case the DefaultReagentPositions node's Position nodes
						foreach (XmlNode topNode in topNodeList)
						{
							switch (topNode.Name)
							{
								// A Content element is applied only after a valid thePosition has
								// been seen, so the number must come before the name. Example:
								// thePosition 3 followed by Content Urea sets Content[2] to
								// "Urea".
								case "Position":
									//create a node list for the Position child node's child nodes
									XmlNodeList layoutPositionChildList = topNode.ChildNodes;
									//sort out which node has which value
									foreach (XmlNode child in layoutPositionChildList)
									{
										switch (child.Name)
										{
											case "thePosition":
												try
												{
													// An unparsable or empty number leaves thePosition
													// unchanged, so the following Content is ignored if
													// nothing valid was set.
													thePosition = int.Parse(child.FirstChild.Value);
												}
												catch {}
												break;
											case "Content":
												// An empty Content element has no child node and
												// clears the slot to "".
												theContent = (child.FirstChild != null) ? child.FirstChild.Value : "";
												if ((thePosition > 0) && ( thePosition <= Content.Length))
												{
													Content[thePosition-1] = theContent;
													thePosition = 0;// set back to 0 to be able to detect incomplete pairs
												}
												break;
											default:
												continue;
										}
									}
									break;
								default:
									continue;
							}
						}

					}
					catch {}
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
					retVal = true;
				}
			}

			catch(Exception exc)
			{
				// intetionally empty - not at the moment at least....
			}

			return retVal;
		}



		/// <summary>
		/// Has no body, so calling it leaves the table unchanged.
		/// </summary>
		public static void SetToDefaults() 
		{
		}

	}
}
