using System;

namespace CLIAModule
{
    /// <summary>
    /// Holds a lot identifier together with its expiry date.
    /// </summary>
    public class LotAndExpireDate
    {
        public string Lot;
        private DateTime _expireDate;
        public LotAndExpireDate(string aLot, DateTime anExpireDate) {
            Lot = aLot;
            ExpireDate = anExpireDate;
        }
       
        public DateTime ExpireDate
        {
            get { return _expireDate; }
            // A date that is not later than now is ignored, so a past expiry keeps the previous
            // value, which is DateTime.MinValue when set from the constructor.
            set
            {
                if (value.CompareTo(DateTime.Now) > 0)
                {
                    _expireDate = value;
                }
            }
        }
    }
}
