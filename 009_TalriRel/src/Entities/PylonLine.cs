/*
 * One line of a PylonInvoice: item code, price, discount, quantity, three generic string, number
 * and nullable bool slots, BOID links and bank, number, date and type fields.
 */
using System;

namespace TalriRel.Entities
{
    public class PylonLine
    {
        #region MyProperties
        public string CenlItemCode { get; set; }
        public decimal CenlPrice { get; set; }
        public decimal DiscPerc { get; set; }
        public decimal CenlAMeasurementQty { get; set; }

        public string String0 { get; set; }
        public string String1 { get; set; }
        public string String2 { get; set; }
        public decimal Number0 { get; set; }
        public decimal Number1 { get; set; }
        public decimal Number2 { get; set; }
        /// <summary>
        /// The bool slots are nullable, so unset means null, while the Number slots default to 0.
        /// </summary>
        public bool? bool0 { get; set; }
        public bool? bool1 { get; set; }
        public bool? bool2 { get; set; }
        public string FIRSTBOID { get; set; }
        public string NEWBOID { get; set; }

        public int Type { get; set; }
        public string BANK { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// ExDate is a string, not a DateTime, so any format check is left to the caller.
        /// </summary>
        public string ExDate { get; set; }

        #endregion
    }
}
