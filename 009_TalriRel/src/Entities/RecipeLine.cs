/*
 * Plain recipe line record, mostly strings, including price, quantities and ratios, plus two
 * double ratio fields and four decimal price slots.
 */
namespace TalriRel.Entities
{
    public class RecipeLine
    {
        public string Id { get; set; }
        public string Prsynid { get; set; }
        public string Stoid { get; set; }
        public string Synid { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// QuantityA, QuantityB, Price, Fyraprcnt and Abratio are strings, so any calculation must
        /// parse them first and handle null or empty text.
        /// </summary>
        public string QuantityA { get; set; }
        public string QuantityB { get; set; }
        public string Fyraprcnt { get; set; }
        public string StageId { get; set; }
        public string StageDesc { get; set; }
        public string Abratio { get; set; }
        public string StoDescForChildRecipe { get; set; }
        public string LineTypeId { get; set; }
        public string LineNumber { get; set; }
        /// <summary>
        /// The double ratios and decimal price slots default to 0 when unset.
        /// </summary>
        public double LineCalcRatioUniA { get; set; }
        public double LineCalcRatioUniB { get; set; }


        public decimal Pricefield0 { get; set; }
        public decimal Pricefield1 { get; set; }
        public decimal Pricefield2 { get; set; }
        public decimal Pricefield3 { get; set; }
    }
}
