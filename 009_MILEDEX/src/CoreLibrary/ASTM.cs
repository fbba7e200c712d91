/*
 * Buffers ASTM result and event text in static lists until it is collected. SamplesResults keeps
 * one SampleItem per patient ID, timestamp and catheter location. It appends each result record
 * unless a record for the same parameter is already held. ComposeASTMFinally concatenates a
 * sample's records, removes that item and returns the text. EventTexts keeps distinct event
 * strings, and ComposeASTMEventsFinally concatenates them and then clears the list. Neither class
 * locks its static list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


using MILEDEX.Data;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;

namespace MILEDEX.CoreLibrary
{
    internal class SampleItem
    {
        internal Patient thePatient;
        internal String theCatheterLocation;
        internal DateTime theDateTime;
        internal DataServerASTM theDataServer;
        internal int theVialNr;

        internal List<String> theSampleResultsItems;

        /// <summary>
        /// Extracts the parameter name from a result record. A string starting with R loses its
        /// first six characters. Otherwise the text after the first sequence of two carriage
        /// returns, a line feed and R||^^^ (nine characters) is used. The name is everything before
        /// the next caret. For example, R||^^^Na^x yields Na. If the marker is missing, or no caret
        /// follows the name, the result is empty.
        /// </summary>
        private string GetParameterFromResultString(string aASTMResultString)
        {
            int start = aASTMResultString.IndexOf('R');
            if (start == 0)
            {
                aASTMResultString = aASTMResultString.Substring(6);
            }
            else
            {
                start = aASTMResultString.IndexOf("\r\r\nR||^^^");
                if (start >= 0)
                {
                    aASTMResultString = aASTMResultString.Substring(start + 9);
                }
                else
                {
                    return "";
                }
            }
            start = aASTMResultString.IndexOf('^', 0);
            if (start > 0)
            {
                return aASTMResultString.Substring(0, start);
            }
            return "";
        }
        /// <summary>
        /// Only stored records containing R||^^^ are compared. An incoming record with an empty
        /// parameter matches any stored record whose parameter is also empty.
        /// </summary>
        internal bool ContainsParameter(string aASTMResultString)
        {
            string ast = GetParameterFromResultString(aASTMResultString);

            for (int i = 0; i < theSampleResultsItems.Count; i++)
            {
                if (theSampleResultsItems[i].IndexOf("R||^^^") >= 0)
                {
                    if (ast.Equals(GetParameterFromResultString(theSampleResultsItems[i])))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public SampleItem(DataServerASTM aDataServer, Patient aPatient, String aCatheterLocation, DateTime aDateTime, int vialNr)
        {
            thePatient = aPatient;
            theCatheterLocation = aCatheterLocation;
            theDateTime = aDateTime;
            theSampleResultsItems = new List<String>();
            theDataServer = aDataServer;
            theVialNr = vialNr;
        }
        internal void Add(String aSampleResultItem)
        {
            theSampleResultsItems.Add(aSampleResultItem);
        }
        internal void Clear()
        {
            theSampleResultsItems.Clear();
        }
        /// <summary>
        /// Identity is patient ID, timestamp and catheter location. Data server, vial number and
        /// stored records are ignored, and List.IndexOf in this file relies on this Equals alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SampleItem)
            {
                SampleItem si = obj as SampleItem;
                if (thePatient.PatientID.Equals(si.thePatient.PatientID) && (theDateTime.Equals(si.theDateTime)) && (theCatheterLocation.Equals(si.theCatheterLocation)))
                {
                    return true;
                }
                return false;
            }
            return base.Equals(obj);
        }
    }
    public static class SamplesResults
    {
        internal static List<SampleItem> theSampleItems = new List<SampleItem>();
        /// <summary>
        /// Registers the item if no equal one exists. It then appends the writer's text to the
        /// stored item, which may be an earlier instance than the argument, unless that parameter
        /// is already present. Returns true only when a new item was added. A null writer only
        /// registers the item.
        /// </summary>
        internal static bool Add(SampleItem sampleItem, StringWriter sWrt)
        {
            bool addedNewPatient = false;
            int itemIndex = theSampleItems.IndexOf(sampleItem);
            if (itemIndex < 0)
            {
                theSampleItems.Add(sampleItem);
                itemIndex = theSampleItems.IndexOf(sampleItem);
                addedNewPatient = true;
            }
            if (sWrt != null)
            {
                if (!theSampleItems[itemIndex].ContainsParameter(sWrt.ToString()))
                {
                    theSampleItems[itemIndex].theSampleResultsItems.Add(sWrt.ToString());
                }
            }
            return addedNewPatient;
        }
        /// <summary>
        /// Clears the stored item's records before removing it, so any caller still holding that
        /// instance sees an empty list.
        /// </summary>
        internal static void Remove(SampleItem sampleItem)
        {
            int itemIndex = theSampleItems.IndexOf(sampleItem);
            if (itemIndex >= 0)
            {
                theSampleItems[itemIndex].theSampleResultsItems.Clear();
                theSampleItems.Remove(sampleItem);
            }
        }
        /// <summary>
        /// Three catheter-location labels are renamed before the lookup, so only an item stored
        /// under the renamed value matches. If none matches, the result is null. Otherwise the
        /// records come back concatenated in insertion order and the item is removed, so a repeat
        /// call with the same key returns null.
        /// </summary>
        public static String ComposeASTMFinally(Patient aPat, String aCatheterLocation, DateTime aDateTime, int vialNr)
        {
            switch (aCatheterLocation)
            {
                case "AutoControlHigh":
                    aCatheterLocation = "Elevated";
                    break;
                case "AutoControlLow":
                    aCatheterLocation = "Low";
                    break;
                case "PreClinical":
                    aCatheterLocation = "Low";
                    break;
                default:
                    break;
            }
            StringWriter sWrt = new StringWriter();

            SampleItem t = new SampleItem(null, aPat, aCatheterLocation, aDateTime, vialNr);
            int itemIndex = theSampleItems.IndexOf(t);
            if (itemIndex >= 0)
            {
                t = theSampleItems[itemIndex];

                for (int i = 0; i < t.theSampleResultsItems.Count; i++)
                {
                    sWrt.Write(t.theSampleResultsItems[i]);
                }
                // The text is captured before Remove clears the item's list.
                String tmpString = sWrt.ToString();
                Remove(t);
                return tmpString;
            }
            return null;
        }
    }
    internal class EventItem
    {
        internal Patient thePatient;
        internal String theEventText;
        internal DateTime theDateTime;
        internal DataServerASTM theDataServer;

        public EventItem(DataServerASTM aDataServer, Patient aPatient, String anEventText, DateTime aDateTime)
        {
            thePatient = aPatient;
            theEventText = anEventText;
            theDateTime = aDateTime;
            theDataServer = aDataServer;
        }
        public override bool Equals(object obj)
        {
            if (obj is EventItem)
            {
                EventItem ei = obj as EventItem;
                if (thePatient.PatientID.Equals(ei.thePatient.PatientID) && (theDateTime.Equals(ei.theDateTime)) && (theEventText.Equals(ei.theEventText)))
                {
                    return true;
                }
                return false;
            }
            return base.Equals(obj);
        }
    }
    public static class EventTexts
    {
        /// <summary>
        /// Holds distinct event strings. The EventItem passed to Add is neither stored nor
        /// compared.
        /// </summary>
        internal static List<String> theEventItems;
        /// <summary>
        /// Deduplicates by exact text: the string is added, and true returned, only when it is not
        /// already held. A null writer returns false.
        /// </summary>
        internal static bool Add(EventItem eventItem, StringWriter sWrt)
        {
            bool addedNewEventItem = false;
            if (sWrt == null) return false;
            int itemIndex = theEventItems.IndexOf(sWrt.ToString());
            if (itemIndex < 0)
            {
                theEventItems.Add(sWrt.ToString());
                itemIndex = theEventItems.IndexOf(sWrt.ToString());
                addedNewEventItem = true;
            }
            return addedNewEventItem;
        }
        /// <summary>
        /// Returns null when no events are held. Otherwise it returns them concatenated in
        /// insertion order and empties the list.
        /// </summary>
        public static String ComposeASTMEventsFinally()
        {
            if (theEventItems.Count > 0)
            {
                StringBuilder sWrt = new StringBuilder();
                for (int i = 0; i < theEventItems.Count; i++)
                {
                    sWrt.Append(theEventItems[i]);
                }
                theEventItems.Clear();
                return sWrt.ToString();
            }
            return null;
        }
    }
}
