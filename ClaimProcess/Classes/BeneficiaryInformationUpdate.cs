namespace GARLADOR.ClaimProcess.Classes
{
    /// <summary>
    /// Summary description for BeneficiaryInformationUpdate
    /// </summary>
    public class BeneficiaryInformationUpdate
    {

        #region Datamembers
        /// <summary>
        /// Field values as they were set or read. Each one is paired below with a width in
        /// characters that fixes its place in the segment.
        /// </summary>
        private string _CarrierIdValue;
        private string _GroupNumorCodeValue;
        private string _ClientIdorCodeValue;
        private string _PatientCodeValue;
        private string _PatientDOBValue;
        private string _CardHolderIdValue;
        private string _RelationshipValue;
        private string _PatientFirstNameValue;
        private string _PatientLastNameValue;
        private string _ProvincialHealthcareIdValue;
        private string _PatientGenderValue;
        private string _BeneficiaryAddressLine1Value;
        private string _BeneficiaryAddressLine2Value;
        private string _CityorMunicipalityValue;
        private string _ProvinceorStateCodeValue;
        private string _PostalZIPCodeValue;
        private string _CountryCodeValue;
        private string _AddressTypeValue;
        /// <summary>
        /// Field widths in characters. The constructor sets them, and TotalWidth and ReadSegment
        /// both read them.
        /// </summary>
        private int _CarrierId_fieldLen;
        private int _GroupNumorCode_fieldLen;
        private int _ClientIdorCode_fieldLen;
        private int _PatientCode_fieldLen;
        private int _PatientDOB_fieldLen;
        private int _CardHolderId_fieldLen;
        private int _Relationship_fieldLen;
        private int _PatientFirstName_fieldLen;
        private int _PatientLastName_fieldLen;
        private int _ProvincialHealthcareId_fieldLen;
        private int _PatientGender_fieldLen;
        private int _BeneficiaryAddressLine1_fieldLen;
        private int _BeneficiaryAddressLine2_fieldLen;
        private int _CityorMunicipality_fieldLen;
        private int _ProvinceorStateCode_fieldLen;
        private int _PostalZIPCode_fieldLen;
        private int _CountryCode_fieldLen;
        private int _AddressType_fieldLen;
        private General _GeneralValue;
        private string _ClassNameValue;
        #endregion
        #region Constructor
        /// <summary>
        /// Sets each field's width. The order here matches the order ReadSegment consumes fields,
        /// and the widths add up to 195 characters in total.
        /// </summary>
        public BeneficiaryInformationUpdate()
        {
            // Changing any width moves every later field's offset in ReadSegment. For example,
            // GroupNumorCode starts at offset 2 because CarrierId is 2 wide.
            _CarrierId = 2;
            _GroupNumorCode = 10;
            // With 2 + 10 before it, ClientIdorCode occupies offsets 12 through 26 of the
            // response.
            _ClientIdorCode = 15;
            _PatientCode = 3;
            _PatientDOB = 8;
            _CardHolderId = 5;
            _Relationship = 1;
            _PatientFirstName = 12;
            _PatientLastName = 15;
            _ProvincialHealthcareId = 13;
            _PatientGender = 1;
            _BeneficiaryAddressLine1 = 32;
            _BeneficiaryAddressLine2 = 32;
            _CityorMunicipality = 30;
            _ProvinceorStateCode = 2;
            _PostalZIPCode = 10;
            _CountryCode = 3;
            _AddressType = 1;

      
            

            // The helper is created here. The properties above keep their default null until they
            // are set or filled by ReadSegment.
            _General = new General();
        }
        #endregion
        #region "Properties"
        /// <summary>
        /// Gets or sets the carrier id.
        /// </summary>
        /// <value>The carrier id.</value>
        public string CarrierId
        {
            get { return _CarrierIdValue; }
            set { _CarrierIdValue = value; }
        }
        /// <summary>
        /// Gets or sets the group numor code.
        /// </summary>
        /// <value>The group numor code.</value>
        public string GroupNumorCode
        {
            get { return _GroupNumorCodeValue; }
            set { _GroupNumorCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the client idor code.
        /// </summary>
        /// <value>The client idor code.</value>
        public string ClientIdorCode
        {
            get { return _ClientIdorCodeValue; }
            set { _ClientIdorCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the patient code.
        /// </summary>
        /// <value>The patient code.</value>
        public string PatientCode
        {
            get { return _PatientCodeValue; }
            set { _PatientCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the patient DOB.
        /// </summary>
        /// <value>The patient DOB.</value>
        public string PatientDOB
        {
            get { return _PatientDOBValue; }
            set { _PatientDOBValue = value; }
        }
        /// <summary>
        /// Gets or sets the card holder id.
        /// </summary>
        /// <value>The card holder id.</value>
        public string CardHolderId
        {
            get { return _CardHolderIdValue; }
            set { _CardHolderIdValue = value; }
        }
        /// <summary>
        /// Gets or sets the relationship.
        /// </summary>
        /// <value>The relationship.</value>
        public string Relationship
        {
            get { return _RelationshipValue; }
            set { _RelationshipValue = value; }
        }
        /// <summary>
        /// Gets or sets the name of the patient first.
        /// </summary>
        /// <value>The name of the patient first.</value>
        public string PatientFirstName
        {
            get { return _PatientFirstNameValue; }
            set { _PatientFirstNameValue = value; }
        }
        /// <summary>
        /// Gets or sets the name of the patient last.
        /// </summary>
        /// <value>The name of the patient last.</value>
        public string PatientLastName
        {
            get { return _PatientLastNameValue; }
            set { _PatientLastNameValue = value; }
        }
        /// <summary>
        /// Gets or sets the provincial healthcare id.
        /// </summary>
        /// <value>The provincial healthcare id.</value>
        public string ProvincialHealthcareId
        {
            get { return _ProvincialHealthcareIdValue; }
            set { _ProvincialHealthcareIdValue = value; }
        }
        /// <summary>
        /// Gets or sets the patient gender.
        /// </summary>
        /// <value>The patient gender.</value>
        public string PatientGender
        {
            get { return _PatientGenderValue; }
            set { _PatientGenderValue = value; }
        }
        /// <summary>
        /// Gets or sets the beneficiary address line1.
        /// </summary>
        /// <value>The beneficiary address line1.</value>
        public string BeneficiaryAddressLine1
        {
            get { return _BeneficiaryAddressLine1Value; }
            set { _BeneficiaryAddressLine1Value = value; }
        }
        /// <summary>
        /// Gets or sets the beneficiary address line2.
        /// </summary>
        /// <value>The beneficiary address line2.</value>
        public string BeneficiaryAddressLine2
        {
            get { return _BeneficiaryAddressLine2Value; }
            set { _BeneficiaryAddressLine2Value = value; }
        }
        /// <summary>
        /// Gets or sets the name of the city or municipality.
        /// </summary>
        /// <value>The name of the city or municipality.</value>
        public string CityorMunicipality
        {
            get { return _CityorMunicipalityValue; }
            set { _CityorMunicipalityValue = value; }
        }
        /// <summary>
        /// Gets or sets the name of the province or state code.
        /// </summary>
        /// <value>The name of the province or state code.</value>
        public string ProvinceorStateCode
        {
            get { return _ProvinceorStateCodeValue; }
            set { _ProvinceorStateCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the name of the postal ZIP code.
        /// </summary>
        /// <value>The name of the postal ZIP code.</value>
        public string PostalZIPCode
        {
            get { return _PostalZIPCodeValue; }
            set { _PostalZIPCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get { return _CountryCodeValue; }
            set { _CountryCodeValue = value; }
        }
        /// <summary>
        /// Gets or sets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        public string AddressType
        {
            get { return _AddressTypeValue; }
            set { _AddressTypeValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ carrier id.
        /// </summary>
        public int _CarrierId
        {
            // This is a width in characters, not a value. The underscore-prefixed int properties
            // all hold widths.
            get { return _CarrierId_fieldLen; }
            set { _CarrierId_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ group numor code.
        /// </summary>
        public int _GroupNumorCode
        {
            get { return _GroupNumorCode_fieldLen; }
            set { _GroupNumorCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ client idor code.
        /// </summary>
        public int _ClientIdorCode
        {
            get { return _ClientIdorCode_fieldLen; }
            set { _ClientIdorCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ patient code.
        /// </summary>
        public int _PatientCode
        {
            get { return _PatientCode_fieldLen; }
            set { _PatientCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ patient DOB.
        /// </summary>
        public int _PatientDOB
        {
            get { return _PatientDOB_fieldLen; }
            set { _PatientDOB_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ card holder id.
        /// </summary>
        public int _CardHolderId
        {
            get { return _CardHolderId_fieldLen; }
            set { _CardHolderId_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ relationship.
        /// </summary>
        public int _Relationship
        {
            get { return _Relationship_fieldLen; }
            set { _Relationship_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ patient first.
        /// </summary>
        public int _PatientFirstName
        {
            get { return _PatientFirstName_fieldLen; }
            set { _PatientFirstName_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ patient last.
        /// </summary>
        public int _PatientLastName
        {
            get { return _PatientLastName_fieldLen; }
            set { _PatientLastName_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ provincial healthcare id.
        /// </summary>
        public int _ProvincialHealthcareId
        {
            get { return _ProvincialHealthcareId_fieldLen; }
            set { _ProvincialHealthcareId_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ patient gender.
        /// </summary>
        public int _PatientGender
        {
            get { return _PatientGender_fieldLen; }
            set { _PatientGender_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ beneficiary address line1.
        /// </summary>
        public int _BeneficiaryAddressLine1
        {
            get { return _BeneficiaryAddressLine1_fieldLen; }
            set { _BeneficiaryAddressLine1_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ beneficiary address line2.
        /// </summary>
        public int _BeneficiaryAddressLine2
        {
            get { return _BeneficiaryAddressLine2_fieldLen; }
            set { _BeneficiaryAddressLine2_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ city or municipality.
        /// </summary>
        public int _CityorMunicipality
        {
            get { return _CityorMunicipality_fieldLen; }
            set { _CityorMunicipality_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ province or state code.
        /// </summary>
        public int _ProvinceorStateCode
        {
            get { return _ProvinceorStateCode_fieldLen; }
            set { _ProvinceorStateCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ postal ZIP code.
        /// </summary>
        public int _PostalZIPCode
        {
            get { return _PostalZIPCode_fieldLen; }
            set { _PostalZIPCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the _ country code.
        /// </summary>
        public int _CountryCode
        {
            get { return _CountryCode_fieldLen; }
            set { _CountryCode_fieldLen = value; }
        }
        /// <summary>
        /// Gets or sets the type of the _ address.
        /// </summary>
        public int _AddressType
        {
            get { return _AddressType_fieldLen; }
            set { _AddressType_fieldLen = value; }
        }
        #endregion
        #region "Private Function"
        /// <summary>
        /// Totals the width.
        /// </summary>
        public int TotalWidth()
        {


            // Sums the widths: 2+10+15+3+8+5+1+12+15+13+1+32+32+30+2+10+3+1 = 195. Any width
            // change in the constructor changes this total.
            return _CarrierId
                    + _GroupNumorCode
                    + _ClientIdorCode
                    + _PatientCode
                    + _PatientDOB 
                    + _CardHolderId 
                    + _Relationship 
                    + _PatientFirstName 
                    + _PatientLastName 
                    + _ProvincialHealthcareId 
                    + _PatientGender 
                    + _BeneficiaryAddressLine1 
                    + _BeneficiaryAddressLine2 
                    + _CityorMunicipality 
                    + _ProvinceorStateCode 
                    + _PostalZIPCode 
                    + _CountryCode 
                    + _AddressType;
        }
        #endregion
        #region "General class"
        /// <summary>
        /// Gets or sets the general helper.
        /// </summary>
        private General _General
        {
            get { return _GeneralValue; }
            set { _GeneralValue = value; }
        }
        /// <summary>
        /// Gets or sets the name of the _ class.
        /// </summary>
        public string _ClassName
        {
            get { return _ClassNameValue; }
            set { _ClassNameValue = value; }
        }
        /// <summary>
        /// Gets the segment.
        /// </summary>
        public string GetSegment()
        {
            // Joins the value properties as they currently hold. No padding or trimming is
            // applied, so each value must already be its field's width for the result to line up
            // with ReadSegment's offsets. A null value adds nothing to the string.
            return (CarrierId) + (GroupNumorCode) + (ClientIdorCode) + (PatientCode) 
                + (PatientDOB) + (CardHolderId) + (Relationship) + (PatientFirstName) + (PatientLastName) + (ProvincialHealthcareId) + 
                (PatientGender) + (BeneficiaryAddressLine1) + (BeneficiaryAddressLine2) + (CityorMunicipality) + (ProvinceorStateCode) + 
                (PostalZIPCode) + (CountryCode) + (AddressType);
        }
        /// <summary>
        /// Reads the segment.
        /// </summary>
        /// <param name="InputResponse">The input response.</param>
        public void ReadSegment(string InputResponse)
        {
            // Each field is taken from the front of the remaining text, and then that many
            // characters are removed. Each Substring therefore always starts at 0, and the order
            // of these pairs must follow the field layout.
            CarrierId = InputResponse.Substring(0, _CarrierId);
            InputResponse = InputResponse.Remove(0, _CarrierId);

            GroupNumorCode = InputResponse.Substring(0, _GroupNumorCode);
            InputResponse = InputResponse.Remove(0, _GroupNumorCode);

            ClientIdorCode = InputResponse.Substring(0, _ClientIdorCode);
            InputResponse = InputResponse.Remove(0, _ClientIdorCode);

            PatientCode = InputResponse.Substring(0, _PatientCode);
            InputResponse = InputResponse.Remove(0, _PatientCode);

            // Eight characters are kept as text. No date parsing or validation happens here.
            PatientDOB = InputResponse.Substring(0, _PatientDOB);
            InputResponse = InputResponse.Remove(0, _PatientDOB);

            CardHolderId = InputResponse.Substring(0, _CardHolderId);
            InputResponse = InputResponse.Remove(0, _CardHolderId);

            Relationship = InputResponse.Substring(0, _Relationship);
            InputResponse = InputResponse.Remove(0, _Relationship);

            PatientFirstName = InputResponse.Substring(0, _PatientFirstName);
            InputResponse = InputResponse.Remove(0, _PatientFirstName);

            PatientLastName = InputResponse.Substring(0, _PatientLastName);
            InputResponse = InputResponse.Remove(0, _PatientLastName);

            ProvincialHealthcareId = InputResponse.Substring(0, _ProvincialHealthcareId);
            InputResponse = InputResponse.Remove(0, _ProvincialHealthcareId);

            // Values keep any padding spaces from the response. Nothing is trimmed.
            PatientGender = InputResponse.Substring(0, _PatientGender);
            InputResponse = InputResponse.Remove(0, _PatientGender);

            BeneficiaryAddressLine1 = InputResponse.Substring(0, _BeneficiaryAddressLine1);
            InputResponse = InputResponse.Remove(0, _BeneficiaryAddressLine1);

            BeneficiaryAddressLine2 = InputResponse.Substring(0, _BeneficiaryAddressLine2);
            InputResponse = InputResponse.Remove(0, _BeneficiaryAddressLine2);

            CityorMunicipality = InputResponse.Substring(0, _CityorMunicipality);
            InputResponse = InputResponse.Remove(0, _CityorMunicipality);

            ProvinceorStateCode = InputResponse.Substring(0, _ProvinceorStateCode);
            InputResponse = InputResponse.Remove(0, _ProvinceorStateCode);

            PostalZIPCode = InputResponse.Substring(0, _PostalZIPCode);
            InputResponse = InputResponse.Remove(0, _PostalZIPCode);

            CountryCode = InputResponse.Substring(0, _CountryCode);
            InputResponse = InputResponse.Remove(0, _CountryCode);

            AddressType = InputResponse.Substring(0, _AddressType);
            // This only shortens the local copy. The caller's string is unchanged, and any
            // leftover text is discarded.
            InputResponse = InputResponse.Remove(0, _AddressType);
        }
        #endregion
    }
}
