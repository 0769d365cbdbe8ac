namespace GARLADOR.ClaimProcess
{
	
	/// <summary>
	/// One response pricing segment for claim exchange. Every value is kept as a string exactly as
	/// given, with no parsing, padding or length checks here. Amounts marked 8.2 in the summaries
	/// stay text, so a caller formatting or reading them must handle the implied decimals itself.
	/// </summary>
	public  class ResponsePricing
	{


		//----------------------------------------
		//This class is generated for a Segment
		//----------------------------------------


		public ResponsePricing() 
		{

			//This sets Default Values for a New instance of the class, 
			SEGMENTIDENTIFICATION = "23";

			// Created once per instance and only reachable through the private property below, so
			// GetSegment always works against this object. Removing this line makes GetSegment
			// throw a NullReferenceException.
			_General = new General();


			//Set The Field Prefix
			 _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
			 // Each two-character prefix pairs with the property of the same name and is the code
			 // written in front of that value. The values here are the defaults only; the public
			 // setters further down let a caller change any of them after construction.
			 _PATIENTPAYAMOUNT_FieldPrefix = "F5";
			 _INGREDIENTCOSTPAID_FieldPrefix = "F6";
			 // Dispensing fee paid pairs with the contracted reimbursable dispensing fee under U9.
			 // The two codes are distinct and must not be swapped.
			 _DISPENSINGFEEPAID_FieldPrefix = "F7";
			 _TAXEXEMPTINDICATOR_FieldPrefix = "AV";
			 _FLATSALESTAXAMOUNTPAID_FieldPrefix = "AW";
			 _PERCENTAGESALESTAXAMOUNTPAID_FieldPrefix = "AX";
			 _PERCENTAGESALESTAXRATEPAID_FieldPrefix = "AY";
			 _PERCENTAGESALESTAXBASISPAID_FieldPrefix = "AZ";
			 _INCENTIVEAMOUNTPAID_FieldPrefix = "FL";
			 _PROFESSIONALSERVICEFEEPAID_FieldPrefix = "J1";
			 // The count, qualifier and amount codes for other amounts paid belong together. The
			 // qualifier summary says it repeats as many times as the count gives, yet each is
			 // held as a single string here, so any repetition has to be carried inside that one
			 // value.
			 _OTHERAMOUNTPAIDCOUNT_FieldPrefix = "J2";
			 _OTHERAMOUNTPAIDQUALIFIER_FieldPrefix = "J3";
			 _OTHERAMOUNTPAID_FieldPrefix = "J4";
			 _OTHERPAYERAMOUNTRECOGNIZED_FieldPrefix = "J5";
			 // Total amount paid is one of the fields the summaries mark as required, together
			 // with segment identification, patient pay amount and plan sales tax amount.
			 _TOTALAMOUNTPAID_FieldPrefix = "F9";
			 _BASISOFREIMBURSEMENTDETERMINATION_FieldPrefix = "FM";
			 _AMOUNTATTRIBUTEDTOSALESTAX_FieldPrefix = "FN";
			 _ACCUMULATEDDEDUCTIBLEAMOUNT_FieldPrefix = "FC";
			 _REMAININGDEDUCTIBLEAMOUNT_FieldPrefix = "FD";
			 _REMAININGBENEFITAMOUNT_FieldPrefix = "FE";
			 _AMOUNTAPPLIEDTOPERIODICDEDUCTIBLE_FieldPrefix = "FH";
			 _AMOUNTOFCOPAY_FieldPrefix = "FI";
			 _AMOUNTEXCEEDINGPERIODICBENEFITMAXIMUM_FieldPrefix = "FK";
			 // The basis-of-calculation fields under HH, HJ, HK, HM and 4V share one code list, 01
			 // for flat and 02 for variable, and hold two characters each.
			 _BASISOFCALCULATIONDISPENSINGFEE_FieldPrefix = "HH";
			 _BASISOFCALCULATIONCOPAY_FieldPrefix = "HJ";
			 _BASISOFCALCULATIONFLATSALESTAX_FieldPrefix = "HK";
			 _BASISOFCALCULATIONPERCENTAGESALESTAX_FieldPrefix = "HM";
			 _AMOUNTATTRIBUTEDTOPROCESSORFEE_FieldPrefix = "NZ";
			 _PATIENTSALESTAXAMOUNT_FieldPrefix = "EQ";
			 // Prefixes are not limited to letters; codes such as "2Y", "4U" and "U8" mix digits
			 // and letters, so any check on prefixes must accept both.
			 _PLANSALESTAXAMOUNT_FieldPrefix = "2Y";
			 _AMOUNTOFCOINSURANCE_FieldPrefix = "4U";
			 _BASISOFCALCULATIONCOINSURANCE_FieldPrefix = "4V";
			 // The same count-then-repeat relation holds for benefit stages: the count tells how
			 // many qualifier and amount pairs follow, and each amount matches the qualifier at
			 // the same position.
			 _BENEFITSTAGECOUNT_FieldPrefix = "MU";
			 _BENEFITSTAGEQUALIFIER_FieldPrefix = "MV";
			 _BENEFITSTAGEAMOUNT_FieldPrefix = "MW";
			 _ESTIMATEDGENERICSAVINGS_FieldPrefix = "G3";
			 _SPENDINGACCOUNTAMOUNTREMAINING_FieldPrefix = "UC";
			 _HEALTHPLANFUNDEDASSISTANCEAMOUNT_FieldPrefix = "UD";
			 _AMOUNTATTRIBUTEDTOPROVIDERNETWORKSELECTION_FieldPrefix = "UJ";
			 _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDDRUG_FieldPrefix = "UK";
			 _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONNONPREFERREDFORMULARYSELECTION_FieldPrefix = "UM";
			 _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDNONPREFERREDFORMULARYSELECTION_FieldPrefix = "UN";
			 _AMOUNTATTRIBUTEDTOCOVERAGEGAP_FieldPrefix = "UP";
			 _INGREDIENTCOSTCONTRACTEDREIMBURSABLEAMOUNT_FieldPrefix = "U8";
			 _DISPENSINGFEECONTRACTEDREIMBURSABLEAMOUNT_FieldPrefix = "U9";
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the segment identification, the
		/// General helper and every field prefix are already in place before the separators are
		/// stored. Dropping ": this()" would leave all of them null.
		/// </summary>
		public ResponsePricing(string FieldSep, string GroupSep, string SegmentSep) : this()
		{

			// The parameters arrive as field, group, segment, but are stored as field, segment,
			// group. Keep the argument order at call sites matched to the parameter names, not to
			// the order of these assignments.
			_FieldSeperator = FieldSep; 
			_SegmentSeperator = SegmentSep; 
			_GroupSeperator = GroupSep; 
		}

		/// <summary>
		/// Null until set by the three-argument constructor or the public property.
		/// </summary>
		private string _FieldSep;
		
		//Field separator Property
		
		public string _FieldSeperator
		{
			get { return _FieldSep; }
			set { _FieldSep = value; }
		}
		
		/// <summary>
		/// Null until set by the three-argument constructor or the public property.
		/// </summary>
		private string _SegmentSep;
		
		//Segment separator Property
		
		public string _SegmentSeperator
		{
			get { return _SegmentSep; }
			set { _SegmentSep = value; }
		}
		
		/// <summary>
		/// Null until set by the three-argument constructor or the public property.
		/// </summary>
		private string _GroupSep;

		//Group separator Property
		
		public string _GroupSeperator
		{
			get { return _GroupSep; }
			set { _GroupSep = value; }
		}
		
		private General _GeneralValue;
		
		//General Object Property
		
		private General _General 
		{
			get { return _GeneralValue; }
			set { _GeneralValue = value; }
		}

		/// <summary>
		/// Exposed read and write but never assigned inside this class, so it stays null unless a
		/// caller sets it.
		/// </summary>
		private string _InValidResponseForValue;

		public string _InValidResponseFor 
		{
			get { return _InValidResponseForValue; }
			set { _InValidResponseForValue = value; }
		}

		/// <summary>
		/// Builds the text form by handing this instance and the given type to the shared General
		/// helper, so the segment reflects whatever values, prefixes and separators are set at the
		/// moment of the call. Set the separators first when using the parameterless constructor,
		/// since that constructor leaves them null.
		/// </summary>
		public string GetSegment( System.Type MyType)
		{
			return _General.GetSegment( MyType, this);
		}



		/// <summary>
		///Segment Identification?Required  (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) AM = PHARMACY PRICING SEGMENT
		/// </summary>
		public string SEGMENTIDENTIFICATION { get; set; }



		/// <summary>
		///Patient Pay Amount?Required   (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PATIENTPAYAMOUNT { get; set; }



		/// <summary>
		///Ingredient Cost Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string INGREDIENTCOSTPAID { get; set; }



		/// <summary>
		///Dispensing Fee Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string DISPENSINGFEEPAID { get; set; }



		/// <summary>
		///Tax Exempt Indicator    (Maximum Length [1n/a]) (Total Length [1n/a])
		///(01) X = TAX EXEMPTION
		///(02) TRANSACTION WAS SUBJECT TO SALES TAX
		/// </summary>
		public string TAXEXEMPTINDICATOR { get; set; }



		/// <summary>
		///Flat Sales Tax Amount Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string FLATSALESTAXAMOUNTPAID { get; set; }



		/// <summary>
		///Percentage Sales Tax Amount Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PERCENTAGESALESTAXAMOUNTPAID { get; set; }



		/// <summary>
		///Percentage Sales Tax Rate Paid    (Maximum Length [4.4 n/a]) (Total Length [4.4 n/a])
		///
		/// </summary>
		public string PERCENTAGESALESTAXRATEPAID { get; set; }



		/// <summary>
		///Percentage Sales Tax Basis Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PERCENTAGESALESTAXBASISPAID { get; set; }



		/// <summary>
		///Incentive Amount Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string INCENTIVEAMOUNTPAID { get; set; }



		/// <summary>
		///Professional Service Fee Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PROFESSIONALSERVICEFEEPAID { get; set; }



		/// <summary>
		///Other Amount Paid Count    (Maximum Length [2n/a]) (Total Length [2n/a])
		///
		/// </summary>
		public string OTHERAMOUNTPAIDCOUNT { get; set; }



		/// <summary>
		///Other Amount Paid Qualifier    (Maximum Length [3n/a]) (Total Length [3n/a])
		///Repeat as defined in Field FW ($Qty Count$ Occurences)
		/// </summary>
		public string OTHERAMOUNTPAIDQUALIFIER { get; set; }



		/// <summary>
		///Other Amount Paid    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string OTHERAMOUNTPAID { get; set; }



		/// <summary>
		///Other Payer Amount Recognized    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string OTHERPAYERAMOUNTRECOGNIZED { get; set; }



		/// <summary>
		///Total Amount Paid?Required   (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string TOTALAMOUNTPAID { get; set; }



		/// <summary>
		///Basis of Reimbursement Determination    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) AWP
		///(02) AWP + SALES TAX ? DEFAULT PLAN
		///(03) AWP + SALES TAX ? SPECIAL PLAN
		///(04) USUAL AND CUSTOMARY
		///(05) DISCOUNTED PRICE
		///(06) CONTRACT
		///(08) MAC
		///(09) E-FORMULARY
		///(10) LTC NEGOTIATED PRICE
		///(11) LTC DISPENSING FEE
		///(12) MAC + $0 DISPENSING FEE
		///(13) MAC5
		///(14) MEDICARE PART C
		///(99) OTHER
		/// </summary>
		public string BASISOFREIMBURSEMENTDETERMINATION { get; set; }



		/// <summary>
		///Amount Attributed to Sales Tax    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOSALESTAX { get; set; }



		/// <summary>
		///Accumulated Deductible Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string ACCUMULATEDDEDUCTIBLEAMOUNT { get; set; }



		/// <summary>
		///Remaining Deductible Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string REMAININGDEDUCTIBLEAMOUNT { get; set; }



		/// <summary>
		///Remaining Benefit Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string REMAININGBENEFITAMOUNT { get; set; }



		/// <summary>
		///Amount Applied to Periodic Deductible    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTAPPLIEDTOPERIODICDEDUCTIBLE { get; set; }



		/// <summary>
		///Amount of Copay    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTOFCOPAY { get; set; }



		/// <summary>
		///Amount Exceeding Periodic Benefit Maximum    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTEXCEEDINGPERIODICBENEFITMAXIMUM { get; set; }



		/// <summary>
		///Basis of Calculation Dispensing Fee    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) FLAT
		///(02) VARIABLE
		/// </summary>
		public string BASISOFCALCULATIONDISPENSINGFEE { get; set; }



		/// <summary>
		///Basis of Calculation Copay    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) FLAT
		///(02) VARIABLE
		/// </summary>
		public string BASISOFCALCULATIONCOPAY { get; set; }



		/// <summary>
		///Basis of Calculation Flat Sales Tax    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) FLAT
		///(02) VARIABLE
		/// </summary>
		public string BASISOFCALCULATIONFLATSALESTAX { get; set; }



		/// <summary>
		///Basis of Calculation Percentage Sales Tax    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) FLAT
		///(02) VARIABLE
		/// </summary>
		public string BASISOFCALCULATIONPERCENTAGESALESTAX { get; set; }



		/// <summary>
		///Amount Attributed to Processor Fee    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOPROCESSORFEE { get; set; }



		/// <summary>
		///Patient Sales Tax Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PATIENTSALESTAXAMOUNT { get; set; }



		/// <summary>
		///Plan Sales Tax Amount?Required   (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string PLANSALESTAXAMOUNT { get; set; }



		/// <summary>
		///Amount of Coinsurance    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTOFCOINSURANCE { get; set; }



		/// <summary>
		///Basis of Calculation Coinsurance    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) FLAT
		///(02) VARIABLE
		/// </summary>
		public string BASISOFCALCULATIONCOINSURANCE { get; set; }



		/// <summary>
		///Benefit Stage Count    (Maximum Length [2n/a]) (Total Length [2n/a])
		///
		/// </summary>
		public string BENEFITSTAGECOUNT { get; set; }



		/// <summary>
		///Benefit Stage Qualifier    (Maximum Length [2n/a]) (Total Length [2n/a])
		///(01) ANNUAL DEDUCTIBLE PHASE
		///(02) INITIAL COVERAGE PHASE
		///(03) AUTHORIZED COVERAGE PHASE
		///(04) COVERAGE GAP PHASE
		///(05) CATASTROPHIC COVERAGE PHASE
		///The qualifier indicates the benefit phase that applied to the claim.
		///Repeated this number of times: [Benefit Stage Count]
		/// </summary>
		public string BENEFITSTAGEQUALIFIER { get; set; }



		/// <summary>
		///Benefit Stage Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///The Benefit Stage Amount corresponds to the Qualifier. 
		///
		/// </summary>
		public string BENEFITSTAGEAMOUNT { get; set; }



		/// <summary>
		///Estimated Generic Savings    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string ESTIMATEDGENERICSAVINGS { get; set; }



		/// <summary>
		///Spending Account Amount Remaining    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///The health plan uses this field to communicate the amount remaining in the member’s account.
		/// </summary>
		public string SPENDINGACCOUNTAMOUNTREMAINING { get; set; }



		/// <summary>
		///Health Plan Funded Assistance Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string HEALTHPLANFUNDEDASSISTANCEAMOUNT { get; set; }



		/// <summary>
		///Amount Attributed to Provider Network Selection    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOPROVIDERNETWORKSELECTION { get; set; }



		/// <summary>
		///Amount Attributed to Product Selection/Brand    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDDRUG { get; set; }



		/// <summary>
		///Amount Attributed to ProductSelection/Nonpreferred Formulary Selection    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOPRODUCTSELECTIONNONPREFERREDFORMULARYSELECTION { get; set; }



		/// <summary>
		///Amount Attributed to Product Selection/Brand Nonpreferred Formulary Selection    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDNONPREFERREDFORMULARYSELECTION { get; set; }



		/// <summary>
		///Amount Attributed to Coverage Gap    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string AMOUNTATTRIBUTEDTOCOVERAGEGAP { get; set; }



		/// <summary>
		///Ingredient Cost Contracted/Reimbursable Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string INGREDIENTCOSTCONTRACTEDREIMBURSABLEAMOUNT { get; set; }



		/// <summary>
		///Dispensing Fee Contracted/Reimbursable Amount    (Maximum Length [8.2 n/a]) (Total Length [8.2 n/a])
		///
		/// </summary>
		public string DISPENSINGFEECONTRACTEDREIMBURSABLEAMOUNT { get; set; }


		/// <summary>
		/// Public so a caller can override a default code per instance. A change here affects only
		/// that instance, because the constructor assigns fresh defaults to every new object.
		/// </summary>
		public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
		public string _PATIENTPAYAMOUNT_FieldPrefix { get; set; }
		public string _INGREDIENTCOSTPAID_FieldPrefix { get; set; }
		public string _DISPENSINGFEEPAID_FieldPrefix { get; set; }
		public string _TAXEXEMPTINDICATOR_FieldPrefix { get; set; }
		public string _FLATSALESTAXAMOUNTPAID_FieldPrefix { get; set; }
		public string _PERCENTAGESALESTAXAMOUNTPAID_FieldPrefix { get; set; }
		public string _PERCENTAGESALESTAXRATEPAID_FieldPrefix { get; set; }
		public string _PERCENTAGESALESTAXBASISPAID_FieldPrefix { get; set; }
		public string _INCENTIVEAMOUNTPAID_FieldPrefix { get; set; }
		public string _PROFESSIONALSERVICEFEEPAID_FieldPrefix { get; set; }
		public string _OTHERAMOUNTPAIDCOUNT_FieldPrefix { get; set; }
		public string _OTHERAMOUNTPAIDQUALIFIER_FieldPrefix { get; set; }
		public string _OTHERAMOUNTPAID_FieldPrefix { get; set; }
		public string _OTHERPAYERAMOUNTRECOGNIZED_FieldPrefix { get; set; }
		public string _TOTALAMOUNTPAID_FieldPrefix { get; set; }
		public string _BASISOFREIMBURSEMENTDETERMINATION_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOSALESTAX_FieldPrefix { get; set; }
		public string _ACCUMULATEDDEDUCTIBLEAMOUNT_FieldPrefix { get; set; }
		public string _REMAININGDEDUCTIBLEAMOUNT_FieldPrefix { get; set; }
		public string _REMAININGBENEFITAMOUNT_FieldPrefix { get; set; }
		public string _AMOUNTAPPLIEDTOPERIODICDEDUCTIBLE_FieldPrefix { get; set; }
		public string _AMOUNTOFCOPAY_FieldPrefix { get; set; }
		public string _AMOUNTEXCEEDINGPERIODICBENEFITMAXIMUM_FieldPrefix { get; set; }
		public string _BASISOFCALCULATIONDISPENSINGFEE_FieldPrefix { get; set; }
		public string _BASISOFCALCULATIONCOPAY_FieldPrefix { get; set; }
		public string _BASISOFCALCULATIONFLATSALESTAX_FieldPrefix { get; set; }
		public string _BASISOFCALCULATIONPERCENTAGESALESTAX_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOPROCESSORFEE_FieldPrefix { get; set; }
		public string _PATIENTSALESTAXAMOUNT_FieldPrefix { get; set; }
		public string _PLANSALESTAXAMOUNT_FieldPrefix { get; set; }
		public string _AMOUNTOFCOINSURANCE_FieldPrefix { get; set; }
		public string _BASISOFCALCULATIONCOINSURANCE_FieldPrefix { get; set; }
		public string _BENEFITSTAGECOUNT_FieldPrefix { get; set; }
		public string _BENEFITSTAGEQUALIFIER_FieldPrefix { get; set; }
		public string _BENEFITSTAGEAMOUNT_FieldPrefix { get; set; }
		public string _ESTIMATEDGENERICSAVINGS_FieldPrefix { get; set; }
		public string _SPENDINGACCOUNTAMOUNTREMAINING_FieldPrefix { get; set; }
		public string _HEALTHPLANFUNDEDASSISTANCEAMOUNT_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOPROVIDERNETWORKSELECTION_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDDRUG_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONNONPREFERREDFORMULARYSELECTION_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOPRODUCTSELECTIONBRANDNONPREFERREDFORMULARYSELECTION_FieldPrefix { get; set; }
		public string _AMOUNTATTRIBUTEDTOCOVERAGEGAP_FieldPrefix { get; set; }
		public string _INGREDIENTCOSTCONTRACTEDREIMBURSABLEAMOUNT_FieldPrefix { get; set; }
		public string _DISPENSINGFEECONTRACTEDREIMBURSABLEAMOUNT_FieldPrefix { get; set; }
	}
}
