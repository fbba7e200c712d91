/*
 * Pairs a lot string with an expiry date; the ExpireDate property only stores and returns its
 * backing field, with no checks.
 */
using System;

namespace CLIAModule
{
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
            set
            {
                _expireDate = value;
            }
        }
    }
}
