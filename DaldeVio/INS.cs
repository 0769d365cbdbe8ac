// The SCRIPT segment INS of the Rx transfer messages: the pharmacy's insurance plan of the patient, one an active plan.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class INS
    {
        public string _SegmentCode { get; set; }
        public string InsuranceRepeaterID { get; set; }
        public string PlanName { get; set; }
        public string PlanCode { get; set; }
        public string Bin { get; set; }
        public string PCN { get; set; }
        public string CardID { get; set; }
        public string PersonCode { get; set; }
        public string Relation { get; set; }
        public string GroupNo { get; set; }
        public string PlanType { get; set; }
        public string CardHolderName { get; set; }
        public string Remark { get; set; }
        public string Status { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public INS()
        {
            _General = new General();
            _SegmentCode = "INS";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _Component_Sequence = "InsuranceRepeaterID#PlanName#PlanCode#Bin#PCN#CardID#PersonCode#Relation#GroupNo#PlanType#CardHolderName#Remark#Status";
        }
    }
}
