/*
 * Holds a vial sample's ID, number and operator identity, which starts empty.
 */
using System;

namespace MILEDEX.CannulaStop
{
	class MDSample : AbstractVialSample
	{
        internal String VialID;
        internal int VialNr;
        internal String operatorIdentity = String.Empty;

		public MDSample():base()
		{
		}
	}
}
