/*
 * A reagent rack identified by type code, individual code and expiry date, which can also be
 * packed into a single rack code. Each setter raises rackStatusChanged only when the value
 * actually changes, so saving writes the rack row only after a real change. Saving then writes the
 * remaining volume of each composite and calibrator not yet written and marks it as written.
 */
using System;
using MILEDEX.CannulaStop;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{
	internal class ReagentSet : Rack
	{
		DateTime _expireDate;
		uint 	_individualCode;
		DateTime _firstUsage;
		
		public override bool Equals(object obj)
		{
			if(obj is ReagentSet)
			{
				ReagentSet other = obj as ReagentSet;
				// Two sets are equal when type code, individual code and expiry date all match.
				return this._typeCode.Equals(other.TypeCode) && this._individualCode.Equals(other.IndividualCode) && this._expireDate.Equals(other.ExpireDate);
			}
			return false;
		}			

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
    
		public DateTime ExpireDate 
		{
			get 
			{
				return _expireDate;
			}
			set 
			{
				if (this._expireDate != value)
				{
					this._expireDate = value;
					this.rackStatusChanged = true;
				}
			}    
		}

		public uint IndividualCode 
		{
			get 
			{
				return this._individualCode;
			}
			set 
			{
				if (this._individualCode != value) 
				{
					this._individualCode = value;
					this.rackStatusChanged = true;
				}
			}    
		}

		public string RackCode
		{
			get 
			{
				string __code;
				DateTime __expDate;
				RackCodeConverter.Encode(this._typeCode,this._expireDate, this._individualCode, out __code, out __expDate);
				return __code;
			}
			set
			{
				uint __tc, __rackInd;
				DateTime __expDate;
				// Assigns through the properties so that any changed part sets rackStatusChanged.
				RackCodeConverter.Decode(value, out __tc, out __rackInd, out __expDate);
				this.TypeCode = __tc;
				this.IndividualCode = __rackInd;
				this.ExpireDate = __expDate;
			}
		}

		public DateTime FirstUsage 
		{
			get
			{
				return _firstUsage;
			}
			set 
			{
				if(this._firstUsage != value) 
				{
					this._firstUsage = value;
					this.rackStatusChanged = true;
				}
			}

		}
		
		/// <summary>
		/// Gives the earlier of first usage plus life and the printed expiry, e.g. first use day 1
		/// with 30 days of life and expiry on day 20 gives day 20.
		/// </summary>
		protected override DateTime DoGetObtainedExpireDate(TimeSpan life)
		{
			if(this.FirstUsage + life < this.ExpireDate)
				return this.FirstUsage + life;
			return this.ExpireDate; // Return the rack expire date.
		}



		internal override void DoUpdateRackRI(RackRI ri)
		{
			base.DoUpdateRackRI (ri);
			ri.ExpireDate = this.ExpireDate;
			ri.FirstUsage = this.FirstUsage;
			ri.IndividualCode = this.IndividualCode;
			ri.TypeCode = this.TypeCode;
		}

		internal override void DoSaveStatus()
		{
			base.DoSaveStatus ();

			MILEDEX.CoreLibrary.DBController theDB = CoreLibrary.DBController.GetUniqueInstance();
			
			if(this.rackStatusChanged) 
			{
				theDB.SaveRackStatus
					(
					(int)TypeCode
					, (int)this.IndividualCode
					, this.ExpireDate
					, Rack.theMachine.SerialNo
					, FirstUsage
					, HasBeenMixed
					, HasBeenPierced);
				
				// Cleared only after the save, so the next save skips the rack row unless
				// something changes again.
				rackStatusChanged = false;
			}


			foreach(ReagentCompositeLocation theLoc in this.fReagentCompositeLocations) 
			{
                if (theLoc.theReagentComposite != null && !theLoc.theReagentComposite.DBUpdated)
                {
                    theDB.UpdateReagentCompositeRemainingVolume((int)TypeCode
                        , (int)this.IndividualCode
                        , ExpireDate
                        , theLoc.theReagentComposite.theReagentCompositeType.Code
                        , (int)theLoc.theReagentComposite.RemainingVolume);

                    // Marked so that an unchanged volume is not written again on the next save.
                    theLoc.theReagentComposite.DBUpdated = true;
                }
            }

			foreach(CalibratorLocation theLoc in this.fCalibratorLocations) 
			{
                // Like the composites, only calibrators not yet written are saved.
                if (theLoc.calibrator == null) continue;
                if (theLoc.calibrator.DBUpdated) continue;

                theDB.UpdateCalibratorRemainingVolume((int)TypeCode
                    , (int)this.IndividualCode
                    , ExpireDate
                    , theLoc.calibrator.theCalibratorType.Code
                    , (int)theLoc.calibrator.RemainingVolume);

                theLoc.calibrator.DBUpdated = true;
			}
		}
	}
}
