/*
 * Holds the values for one compound segment, each text field paired with a two-character prefix
 * property, along with field, group and segment separator strings. The parameterless constructor
 * fixes the segment identification and assigns every prefix. Rendering is handed to
 * General.GetSegmentForCompund, which receives the caller-supplied Type together with this
 * instance, so the prefixes, values and separators travel with the object rather than being passed
 * separately.
 */
namespace GARLADOR.ClaimProcess
{
    using System;
    
    public class Compound {

		private string fieldSeperator;

		private string segmentSeperator;

		private string groupSeperator;

		private General general = null; 

		public string _InValidResponseFor { get; set; }
		
		public Compound () {
			this.SEGMENTIDENTIFICATION = "10";  // The value for AM field is always set to "10"

			_General = new General();

			// HLSRP-247
			_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
			_COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix = "EF";
			_COMPOUNDDISPENSINGUNITFORMINDICATOR_FieldPrefix = "EG";
			_COMPOUNDINGREDIENTCOMPONENTCOUNT_FieldPrefix = "EC";
			_COMPOUNDPRODUCTIDQUALIFIER_FieldPrefix = "RE";
			_COMPOUNDPRODUCTID_FieldPrefix = "TE";
			_COMPOUNDINGREDIENTQUANTITY_FieldPrefix = "ED";
			_COMPOUNDINGREDIENTDRUGCOST_FieldPrefix = "EE";
			_COMPOUNDINGREDIENTBASISOFCOSTDETERMINATION_FieldPrefix = "UE";
			_COMPOUNDINGREDIENTMODIFIERCODECOUNT_FieldPrefix = "2G";
			_COMPOUNDINGREDIENTMODIFIERCODE_FieldPrefix = "2H";
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the segment identification and
		/// prefixes are set before the separators. The parameter order is field, group, segment,
		/// which differs from the order of the assignments below, so callers must pass the group
		/// separator second.
		/// </summary>
		public Compound(string FieldSep, string GroupSep, string SegmentSep) : this() 
		{
			this._FieldSeperator = FieldSep;
			this._SegmentSeperator = SegmentSep;
			this._GroupSeperator = GroupSep;
		}	


		/// <summary>
		/// Unless the three-argument constructor or these setters are used, all three separators
		/// stay null.
		/// </summary>
		public string _FieldSeperator {
			get {
				return this.fieldSeperator;
			}
			set {
				this.fieldSeperator = value;
			}
		}

		public string _SegmentSeperator {
			get {
				return this.segmentSeperator;
			}
			set {
				this.segmentSeperator = value;
			}
		}

		public string _GroupSeperator {
			get {
				return this.groupSeperator;
			}
			set {
				this.groupSeperator = value;
			}
		}

		private General _General {
			get {
				return this.general;
			}
			set {
				this.general = value;
			}
		}


		/// <summary>
		/// Produces the segment text by delegating to the General instance created in the
		/// constructor, passing the given Type and this object unchanged.
		/// </summary>
		public string GetSegment(Type MyType)
		{
			return _General.GetSegmentForCompund(MyType, this);
		}

		public string SEGMENTIDENTIFICATION { get; set; }

        public string COMPOUNDDOSAGEFORMDESCRIPTIONCODE { get; set; }

        public string COMPOUNDDISPENSINGUNITFORMINDICATOR { get; set; }

        public string COMPOUNDINGREDIENTCOMPONENTCOUNT { get; set; }

        public string COMPOUNDPRODUCTIDQUALIFIER { get; set; }

        public string COMPOUNDPRODUCTID { get; set; }

        public string COMPOUNDINGREDIENTQUANTITY { get; set; }

        public string COMPOUNDINGREDIENTDRUGCOST { get; set; }

        public string COMPOUNDINGREDIENTBASISOFCOSTDETERMINATION { get; set; }

        public string COMPOUNDINGREDIENTMODIFIERCODECOUNT { get; set; }

        public string COMPOUNDINGREDIENTMODIFIERCODE { get; set; }

		// HLSRP-247
		#region Field prefixes

		public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        public string _COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix { get; set; }

        public string _COMPOUNDDISPENSINGUNITFORMINDICATOR_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTCOMPONENTCOUNT_FieldPrefix { get; set; }

        public string _COMPOUNDPRODUCTIDQUALIFIER_FieldPrefix { get; set; }

        public string _COMPOUNDPRODUCTID_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTQUANTITY_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTDRUGCOST_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTBASISOFCOSTDETERMINATION_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTMODIFIERCODECOUNT_FieldPrefix { get; set; }

        public string _COMPOUNDINGREDIENTMODIFIERCODE_FieldPrefix { get; set; }

		#endregion

	}
}
