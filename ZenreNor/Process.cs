/*
 * Builds HL7 2.5 message text from the pharmacy database: ADT messages about a patient and RDE
 * order messages about one prescription. Each public composer reads rows through ClsGeneral, calls
 * the segment methods in a fixed order and joins their strings. It then strips the configured
 * BlankField placeholder and turns every "<CR>" marker into Environment.NewLine. Each segment
 * method refills one long-lived segment object and renders it with GetSegment, so a field that a
 * call does not assign keeps its earlier value. The constructor reads the timestamp and the
 * rx_master table once, and the timing helpers share the DtMARTime scratch table, so calls on one
 * instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// A new instance is needed to get a new message timestamp, because CurrentDate is set only by
    /// the constructor and every segment that stamps a time reads that field.
    /// </summary>
    public class Process
    {
        /// <summary>
        /// Reads the separator and BlankField settings by key in the constructor; after that, no
        /// method here calls it again.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Separator strings come from the configuration keys SegmentSep, FieldSep, ComponentSep,
        /// SubComponentSep and RepetitionSep. The hand-built TQ1 lines in GenerateTQ use literal
        /// '|' and '^' whatever these hold.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        /// <summary>
        /// Placeholder written into every field that is meant to be empty. The composers remove
        /// every occurrence of it from the finished text, so any real data that contains the same
        /// characters would lose them too.
        /// </summary>
        public string BlankField { get; set; }
        /// <summary>
        /// Data access object built from the connection string; every query and the server date go
        /// through it.
        /// </summary>
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// One segment object per segment type, created once in the constructor and refilled on
        /// each call. A value assigned while building one message stays on the object until a later
        /// call overwrites it.
        /// </summary>
        MSH objMSH;
        EVN objEVN;
        PID objPID;
        NK1 objNK1;
        PV1 objPV1;
        DG1 objDG1;
        NTE objNTE;
        IN1 objIN1;
        GT1 objGT1;
        AL1 objAL1;
        ORC objORC;
        RXO objRXO;
        RXR objRXR;
        RXC objRXC;
        RXE objRXE;
        OBX objOBX;
        CTI objCTI;
        PID1 objPID1;
        PV2 objPV2;
        IN2 objIN2;
        IN3 objIN3;
        /// <summary>
        /// objTQ holds a TQ1 object and only GenerateTQ fills it; objTQ1 holds a TQ object and only
        /// GenerateTQ_QuickMar fills it.
        /// </summary>
        TQ1 objTQ;
        RXD objRXD;
        ZQM objZQM;
        TQ objTQ1;
        /// <summary>
        /// Server date read once in the constructor. MSH, EVN, DG1 and the ORC effective time all
        /// use it, while the discontinue times in both TQ1 builders use the local clock.
        /// </summary>
        DateTime CurrentDate;
        /// <summary>
        /// Cache of rx_master rows for code lookups (state TransmitCode, unit SortColumn1). Several
        /// methods reload it when it is null.
        /// </summary>
        DataTable dtMaster = null;
        public string AttendingDoctor = "";
        /// <summary>
        /// Scratch table of grouped dose times with columns MarQty, MarTime and MarDays. It is
        /// created lazily and cleared by each distinct-time helper, and GenerateTQ_QuickMar reads
        /// whatever rows the last helper call left in it.
        /// </summary>
        DataTable DtMARTime;

        /// <summary>
        /// Reads the configuration keys, creates every segment object, then fetches the server date
        /// and the whole rx_master table. Nothing here catches errors, so a failed read makes
        /// construction fail.
        /// </summary>
        public Process(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            BlankField = _General.ReadConfig("BlankField");
            objMSH = new MSH();
            objEVN = new EVN();
            objPID = new PID();
            objNK1 = new NK1();
            objPV1 = new PV1();
            objDG1 = new DG1();
            objNTE = new NTE();
            objIN1 = new IN1();
            objGT1 = new GT1();
            objAL1 = new AL1();
            objORC = new ORC();
            objRXO = new RXO();
            objRXR = new RXR();
            objRXC = new RXC();
            objRXE = new RXE();
            objOBX = new OBX();
            objCTI = new CTI();
            objPID1 = new PID1();
            objPV2 = new PV2();
            objIN2 = new IN2();
            objIN3 = new IN3();
            objTQ = new TQ1();
            objRXD = new RXD();
            objZQM = new ZQM();
            objTQ1 = new TQ();
            CurrentDate = gen.ServerDate();
            dtMaster = gen.ReturnDataTable("select * from rx_master");
        }
        /// <summary>
        /// Builds the header segment. The composers pass the pharmacy NCPDP value as sending
        /// facility, the eMar transmit name as receiving application and the eMar key as receiving
        /// facility. The message time is the instance's CurrentDate, so two messages built by one
        /// instance carry the same time.
        /// </summary>
        public string GenerateMSH(string MessageType, string SendingFacility, string ReceivingApplication, string ReceivingFacility, string ControlID)
        {
            // All three routing values must be non-null, non-empty and not "0". For example, an
            // empty key from GetEmarKey makes every composer throw here before any patient segment
            // is built.
            if (!(SendingFacility != null && SendingFacility != "" && SendingFacility != "0" && ReceivingApplication != null && ReceivingApplication != "" && ReceivingApplication != "0" && ReceivingFacility != null && ReceivingFacility != "" && ReceivingFacility != "0"))
            {
                throw new Exception("Invalid Emar settings..!!");
            }
            // Standard HL7 encoding characters (component, repetition, escape, subcomponent) are
            // fixed here, independent of the configured separator settings.
            objMSH.EncodingCharacter = "^~\\&";
            objMSH.SendingApplication = "advancedrx";
            objMSH.SendingFacility = SendingFacility;
            objMSH.ReceivingApplication = ReceivingApplication;

            objMSH.ReceivingFacility = ReceivingFacility;
            // Date and time digits are joined with no separator, e.g. a CurrentDate at 14:05:09
            // ends in 140509 after the eight date digits.
            objMSH.DateTimeOfMessage = CurrentDate.ToString("yyyyMMdd") + CurrentDate.ToString("HHmmss");
            objMSH.Security = BlankField;
            objMSH.MessageType = MessageType;
            objMSH.MessageControlID = ControlID;
            // Processing ID "T" and version "2.5" are the same for every message this class
            // builds.
            objMSH.ProcessingID = "T";
            objMSH.VersionID = "2.5";
            objMSH.SequenceNumber = BlankField;
            objMSH.ContinuationPointer = BlankField;
            objMSH.SequenceNumber = BlankField;
            objMSH.ApplicationAcknowledgmentType = BlankField;
            objMSH.CountryCode = BlankField;
            objMSH.CharacterSet = "ASCII";
            objMSH.PrincipalLanguageOfMessage = BlankField;
            string strVal = objMSH.GetSegment(objMSH.GetType());
            return strVal;
        }
        /// <summary>
        /// Event segment with the caller's event code and the instance timestamp; only the A13 and
        /// A22 composers add it.
        /// </summary>
        public string GenerateEVN(string EventTypeCode)
        {
            objEVN.EventTypeCode = EventTypeCode;
            objEVN.DateTimeOfEvent = CurrentDate.ToString("yyyyMMdd") + CurrentDate.ToString("HHmmss");
            string strVal = objEVN.GetSegment(objEVN.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds PID from one rx_patient row and throws when no row matches, so a composer stops
        /// before building later segments. Name and address parts are upper-cased and trimmed.
        /// Gender and marital values are mapped to letters by fixed string matches.
        /// </summary>
        public string GeneratePID(string PatientID)
        {
            // A blank id becomes "0" so the query still receives a number; the lookup then fails
            // and the method throws.
            if (PatientID.Trim() == "") PatientID = "0";
            DataTable dt = gen.ReturnDataTable("select * from rx_patient where recordid=" + SqlNumber(PatientID));
            if (!(dt.Rows.Count > 0))
            {
                throw new Exception("Invalid Patient for ADT A01 Message..!!");
            }
            // Reloads the master cache only if it is null; the state lookup below needs it, and
            // GenerateRXO, GenerateRXC and the composers repeat the same check.
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            objPID.SetidPatientId = PatientID;
            objPID.PatientIdExternalId = BlankField;
            objPID.PatientIdInternalId = PatientID;
            objPID.AlternatePatientId = BlankField;

            // Last^First^Middle in upper case. The middle part and its separator are dropped when
            // it is empty, e.g. last "a", first "b", no middle gives A^B.
            if (dt.Rows[0]["MName"].ToString().ToUpper().Trim() != "")
            {
                objPID.PatientsName = dt.Rows[0]["LName"].ToString().ToUpper().Trim() + "^" + dt.Rows[0]["FName"].ToString().ToUpper().Trim() + "^" + dt.Rows[0]["MName"].ToString().ToUpper().Trim();
            }
            else
            {
                objPID.PatientsName = dt.Rows[0]["LName"].ToString().ToUpper().Trim() + "^" + dt.Rows[0]["FName"].ToString().ToUpper().Trim();
            }

            objPID.MotherMaidenName = BlankField;
            // A DOB that Convert.ToDateTime cannot parse, including an empty value, leaves the
            // field empty rather than failing the message.
            try
            {
                objPID.DateOfBirth = Convert.ToDateTime(dt.Rows[0]["DOB"].ToString().ToUpper().Trim()).ToString("yyyyMMdd");
            }
            catch
            {
                objPID.DateOfBirth = "";
            }

            // Only the stored values "878" and "879" map to M and F; any other value, including
            // empty, gives U.
            if (dt.Rows[0]["Gender"].ToString().ToUpper().Trim() == "878")
            {
                objPID.Sex = "M";
            }
            else if (dt.Rows[0]["Gender"].ToString().ToUpper().Trim() == "879")
            {
                objPID.Sex = "F";
            }
            else
            {
                objPID.Sex = "U";
            }

            objPID.PatientAlias = BlankField;
            objPID.EthnicGroup = BlankField;
            // The patient's State holds an rx_master record id, and its TransmitCode goes into the
            // address. An empty, "0" or unknown id gives an empty state component.
            string state = GetMasterCodeValue(dtMaster, dt.Rows[0]["State"].ToString().Trim());
            // Street^Line2^City^State^Zip. CRLF pairs are removed only from the street and line-2
            // part, so a street stored as "1 a st" CRLF "apt 2" is sent as "1 A STAPT 2".
            string add = dt.Rows[0]["Address"].ToString().ToUpper().Trim() + "^" + dt.Rows[0]["AddressLine2"].ToString().ToUpper().Trim();
            add = add.Replace("\r\n", "").Trim();
            add = add + "^" + dt.Rows[0]["City"].ToString().ToUpper().Trim();
            add = add + "^" + state;

            add = add + "^" + dt.Rows[0]["Zip"].ToString().Trim();
            objPID.PatientAddress = add;
            objPID.CountryCode = BlankField;
            // Dashes are removed from both phone numbers, e.g. 555-0100 becomes 5550100; other
            // punctuation is kept.
            objPID.PhoneNumberHome = dt.Rows[0]["Phone"].ToString().Replace("-", "").Trim();
            objPID.PhoneNumberBusiness = dt.Rows[0]["Work_Phone"].ToString().Replace("-", "").Trim();
            objPID.LanguagePatient = BlankField;

            // Stored values "880" to "883" map to S, M, D and A in that order; anything else, or
            // empty, gives BlankField.
            if (dt.Rows[0]["MaritalStatus"].ToString().Trim() != "")
            {
                if (dt.Rows[0]["MaritalStatus"].ToString().Trim() == "880")
                {
                    objPID.MaritalStatus = "S";
                }
                else if (dt.Rows[0]["MaritalStatus"].ToString().Trim() == "881")
                {
                    objPID.MaritalStatus = "M";
                }
                else if (dt.Rows[0]["MaritalStatus"].ToString().Trim() == "882")
                {
                    objPID.MaritalStatus = "D";
                }
                else if (dt.Rows[0]["MaritalStatus"].ToString().Trim() == "883")
                {
                    objPID.MaritalStatus = "A";
                }
                else
                {
                    objPID.MaritalStatus = BlankField;
                }
            }
            else
            {
                objPID.MaritalStatus = BlankField;
            }

            objPID.Religion = BlankField;
            objPID.PatientAccountNuber = BlankField;
            // SocialSecNo is used first. Only when it is empty and the qualifier is "120" does the
            // socialsecurityno column fill the field instead.
            objPID.SSNNumberPatient = dt.Rows[0]["SocialSecNo"].ToString().Trim();
            if (dt.Rows[0]["SocialSecNo"].ToString().Trim() == "")
            {
                if (dt.Rows[0]["PatientIDQaulifier"].ToString().Trim() == "120")
                    objPID.SSNNumberPatient = dt.Rows[0]["socialsecurityno"].ToString().Trim();
            }
            // Qualifier "121" sends socialsecurityno as the driver licence field. This choice does
            // not depend on the SSN choice above, so with qualifier "121" and an empty SocialSecNo
            // the SSN field stays empty.
            if (dt.Rows[0]["PatientIDQaulifier"].ToString().Trim() == "121")
                objPID.DeriverLicensePatient = dt.Rows[0]["socialsecurityno"].ToString().Trim();
            else
                objPID.DeriverLicensePatient = BlankField;
            string strVal = objPID.GetSegment(objPID.GetType());
            return strVal;
        }
        /// <summary>
        /// Returns an empty string, so no next-of-kin segment is ever produced.
        /// </summary>
        public string GenerateNK1()
        {
            return "";
        }
        /// <summary>
        /// Builds PV1 from a single joined query, with PatientClass supplied by the caller, and
        /// throws when the patient row is missing.
        /// </summary>
        public string GeneratePV1(string PatientID, string PatientClass)
        {
            if (PatientID.Trim() == "") PatientID = "0";
            // The left joins keep the patient row even with no nursing home or physician linked,
            // and isnull turns each missing column into an empty string so the concatenations
            // below never see DBNull.
            DataTable dt = gen.ReturnDataTable("select isnull(p.NHWing,'') NHWing ," +
                                               "isnull(n.Nursing_HomeName,'') NHName ," +
                                               "isnull(p1.npi,'')  AttendingPhysicianNPI ,isnull(p1.LName,'')  AttendingPhysicianLname ," +
                                               "isnull(p1.FName,'')  AttendingPhysicianFname ,isnull(p1.MName,'')  AttendingPhysicianMname ," +
                                               "isnull(p2.npi,'')  AlternatePhysicianNPI ,isnull(p2.LName,'')  AlternatePhysicianLname ," +
                                               "isnull(p2.FName,'')  AlternatePhysicianFname ,isnull(p2.MName,'')  AlternatePhysicianMname ," +
                                               "isnull(p1.PrescriberName,'')  AttendingPhysician ," +
                                               "isnull(p2.PrescriberName,'')  AlternatePhysician," +
                                               "isnull(AdmissionDate,'') AdmissionDate," +
                                               "isnull(FloorNo,'') FloorNo," +
                                               "isnull(RoomNo,'') RoomNo," +
                                               "isnull(BedNo,'') BedNo, " +
                                               "isnull(Diet,'') Diet " +
                                               "from  rx_patient p left join  rx_nursinghome N on N.recordid = p.nursingid " +
                                               "left join  rx_prescriber p1 on p1.recordid = p.AttendingPhysician " +
                                               "left join  rx_prescriber p2 on p2.recordid = p.AlternatePhysician " +

                                               "where p.recordid=" + SqlNumber(PatientID));
            if (!(dt.Rows.Count > 0))
            {
                throw new Exception("Invalid Patient for PV1 A01 Message..!!");
            }
            objPV1.SetId = BlankField;
            objPV1.PatientClass = PatientClass;
            // Location is Wing^Floor^Room^Bed^NursingHomeName, e.g. wing "B", floor "2", room
            // "210", bed "1", home "H" gives B^2^210^1^H; missing parts stay as empty components.
            objPV1.AssignedPatientLocation = dt.Rows[0]["NHWing"].ToString() + "^" + dt.Rows[0]["FloorNo"].ToString() + "^" + dt.Rows[0]["RoomNo"].ToString() + "^" + dt.Rows[0]["BedNo"].ToString() + "^" + dt.Rows[0]["NHName"].ToString();
            objPV1.AdmissionType = BlankField;
            objPV1.PreAdminNumber = BlankField;
            objPV1.PriorPatientNumber = BlankField;
            // Attending and alternate physicians are each sent as NPI^Last^First^Middle; with no
            // physician linked the field is just "^^^".
            objPV1.AttendingDoctor = dt.Rows[0]["AttendingPhysicianNPI"].ToString().Trim() + "^" + dt.Rows[0]["AttendingPhysicianLname"].ToString().Trim() + "^" + dt.Rows[0]["AttendingPhysicianFname"].ToString().Trim() + "^" + dt.Rows[0]["AttendingPhysicianMname"].ToString().Trim();
            objPV1.ReferingDoctor = dt.Rows[0]["AlternatePhysicianNPI"].ToString().Trim() + "^" + dt.Rows[0]["AlternatePhysicianLname"].ToString().Trim() + "^" + dt.Rows[0]["AlternatePhysicianFname"].ToString().Trim() + "^" + dt.Rows[0]["AlternatePhysicianMname"].ToString().Trim();
            objPV1.ConsultingDoctor = BlankField;
            objPV1.HospitalService = BlankField;
            objPV1.TemporaryLocation = BlankField;
            objPV1.PreAdmitTestIndicator = BlankField;
            objPV1.ReAdmissionIndicator = BlankField;
            objPV1.AdmitSource = BlankField;
            objPV1.AmbulatoryStatus = BlankField;
            objPV1.VIPIndicators = BlankField;
            objPV1.AdmittingDoctor = BlankField;
            objPV1.PatientType = BlankField;
            objPV1.VisitNumber = BlankField;
            objPV1.FinancialClass = BlankField;
            objPV1.ChargePriceIndicator = BlankField;
            objPV1.CourtestyCode = BlankField;
            objPV1.CreditRating = BlankField;
            objPV1.ContractCode = BlankField;
            objPV1.ContractEffectiveDate = BlankField;
            objPV1.ContractAmount = BlankField;
            objPV1.ContractPeriod = BlankField;
            objPV1.InsertCode = BlankField;
            objPV1.TransferToBadDebtCode = BlankField;
            objPV1.TransferToBadDebtDate = BlankField;
            objPV1.BadDebtAgencyCode = BlankField;
            objPV1.BadDebtTranferAmount = BlankField;
            objPV1.BadDebtRecoveryAmount = BlankField;
            objPV1.DeleteAccountIndicator = BlankField;
            objPV1.DeleteAccountDate = BlankField;
            objPV1.DischargeDisposition = BlankField;
            objPV1.DischargedToLocation = BlankField;
            objPV1.DietType = dt.Rows[0]["Diet"].ToString();
            objPV1.ServicingFacility = BlankField;
            objPV1.BedStatus = BlankField;
            objPV1.AccountStatus = BlankField;
            objPV1.PendingLocation = BlankField;
            objPV1.PriorTemporaryLocation = BlankField;
            // The admission date is formatted only when it is neither empty nor "0". A value that
            // does not parse throws here and fails the whole message, because nothing catches it.
            if (dt.Rows[0]["AdmissionDate"].ToString() != "" && dt.Rows[0]["AdmissionDate"].ToString() != "0")
            {
                objPV1.AdmitDateTime = Convert.ToDateTime(dt.Rows[0]["AdmissionDate"].ToString()).ToString("yyyyMMdd");
            }
            else
            {
                objPV1.AdmitDateTime = BlankField;
            }
            objPV1.DischargeDateTime = BlankField;
            objPV1.CurrentPatientBalance = BlankField;
            objPV1.TotalCharges = BlankField;
            objPV1.TotalAdjustments = BlankField;
            objPV1.TotalPayments = BlankField;

            string strVal = objPV1.GetSegment(objPV1.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds one DG1 whose description is the patient's DiagnosisCode1 text, with an empty
        /// code field. It throws if the patient row is missing, and its timestamp is CurrentDate.
        /// </summary>
        public string GenerateDG1(string PatientID)
        {
            if (PatientID.Trim() == "") PatientID = "0";
            DataTable dt = gen.ReturnDataTable("select * from rx_patient where recordid=" + SqlNumber(PatientID));
            if (!(dt.Rows.Count > 0))
            {
                throw new Exception("Invalid Patient for ADT A01 Message..!!");
            }
            // Set id is fixed at "1" because a single diagnosis is sent; DRG type "A" is fixed as
            // well.
            objDG1.SetIdDiagnosis = "1";
            objDG1.DiagnosisCodingMethod = BlankField;
            objDG1.DiagnosisCode = BlankField;
            objDG1.DiagnosisDescription = dt.Rows[0]["DiagnosisCode1"].ToString();
            objDG1.DiagnosisDateTime = CurrentDate.ToString("yyyyMMdd") + CurrentDate.ToString("HHmmss");
            objDG1.DiagnosisDrgType = "A";
            objDG1.MajorDiagnosticCategory = BlankField;
            objDG1.DiagnosticRelatedGroup = BlankField;
            objDG1.DRGApprovalIndicator = BlankField;
            objDG1.DRGGrouperReviewCode = BlankField;
            objDG1.OutlierType = BlankField;
            objDG1.OutlierDays = BlankField;
            objDG1.OutlierCost = BlankField;
            objDG1.GrouperVersionAndType = BlankField;
            string strVal = objDG1.GetSegment(objDG1.GetType());
            return strVal;
        }
        /// <summary>
        /// Note segment with comment source "P". GenerateRDE calls it with set id "1" and an empty
        /// comment, which gives a note segment with no text.
        /// </summary>
        public string GenerateNTE(string SetID, string Comment)
        {
            objNTE.SetID = SetID;
            objNTE.SourceOfComment = "P";
            objNTE.Comment = Comment;
            string strVal = objNTE.GetSegment(objNTE.GetType());
            return strVal;
        }
        /// <summary>
        /// Checks that the patient exists and throws otherwise, but every PID1 field it sends is
        /// BlankField.
        /// </summary>
        public string GeneratePID1(string PatientID)
        {
            if (PatientID.Trim() == "") PatientID = "0";
            DataTable dt = gen.ReturnDataTable("select * from rx_patient where recordid=" + SqlNumber(PatientID));
            if (!(dt.Rows.Count > 0))
            {
                throw new Exception("Invalid Patient for ADT A01 Message..!!");
            }
            objPID1.LivingDependency = BlankField;
            objPID1.LivingArrangement = BlankField;
            objPID1.PatientPrimaryFacility = BlankField;
            objPID1.PatientPrimaryCareProviderNameIDNo = BlankField;
            objPID1.StudentIndicator = BlankField;
            objPID1.Handicap = BlankField;
            objPID1.LivingWill = BlankField;
            objPID1.OrganDonor = BlankField;
            objPID1.SeparateBill = BlankField;
            objPID1.DuplicatePatient = BlankField;
            objPID1.PublicityIndicator = BlankField;
            objPID1.ProtectionIndicator = BlankField;

            string strVal = objPID1.GetSegment(objPID1.GetType());
            return strVal;
        }
        /// <summary>
        /// Every field is BlankField, so after the composer's final replace this is a PV2 segment
        /// with all fields empty.
        /// </summary>
        public string GeneratePV2(string PatientID)
        {
            objPV2.PriorPendingLocation = BlankField;
            objPV2.AccommodationCode = BlankField;
            objPV2.AdmitReason = BlankField;
            objPV2.TransferReason = BlankField;
            objPV2.PatientValuables = BlankField;
            objPV2.PatientValuablesLocation = BlankField;
            objPV2.VisitUserCode = BlankField;
            objPV2.ExpectedAdmitDate = BlankField;
            objPV2.ExpectedDischargeDate = BlankField;
            objPV2.EstimatedLengthOfInpatientStay = BlankField;
            objPV2.ActualLengthOfInpatientStay = BlankField;
            objPV2.VisitDescription = BlankField;
            objPV2.ReferralSourceCode = BlankField;
            objPV2.PreviousServiceDate = BlankField;
            objPV2.EmploymentIllnessRelatedIndicator = BlankField;
            objPV2.PurgeStatusCode = BlankField;
            objPV2.PurgeStatusDate = BlankField;
            objPV2.SpecialProgramCode = BlankField;
            objPV2.RetentionIndicator = BlankField;
            objPV2.ExpectedNumberOfInsurancePlans = BlankField;
            objPV2.VisitPublicityCode = BlankField;
            objPV2.VisitProtectionIndicator = BlankField;
            objPV2.ClinicOrganizationName = BlankField;
            objPV2.PatientStatusCode = BlankField;
            objPV2.VisitPriorityCode = BlankField;
            objPV2.PreviousTreatmentDate = BlankField;
            objPV2.ExpectedDischargeDisposition = BlankField;
            objPV2.SignatureOnFileDate = BlankField;
            objPV2.FirstSimilarIllnessDate = BlankField;
            objPV2.PatientChargeAdjustmentCode = BlankField;
            objPV2.RecurringServiceCode = BlankField;
            objPV2.BillingMediaCode = BlankField;
            objPV2.ExpectedSurgeryDateTime = BlankField;
            objPV2.MilitaryPartnershipCode = BlankField;
            objPV2.MilitaryNonAvailabilityCode = BlankField;
            objPV2.NewbornBabyIndicator = BlankField;
            objPV2.BabyDetainedIndicator = BlankField;
            string strVal = objPV2.GetSegment(objPV2.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds IN1 from one rx_insurance row. A blank id becomes "0". A missing plan returns ""
        /// so the segment is left out instead of failing.
        /// </summary>
        public string GenerateIN1(string PlanID)
        {
            if (PlanID.Trim() == "") PlanID = "0";
            DataTable dt = gen.ReturnDataTable("select Recordid,Plan_bin,plancode,Processor_Control from rx_insurance where recordid=" + SqlNumber(PlanID));
            if (!(dt.Rows.Count > 0))
            {
                return "";
            }
            objIN1.SetIDInsurance = "1";
            // Plan id is Recordid^plancode^Plan_bin^Processor_Control, and Plan_bin also serves as
            // the company id. All other IN1 fields are BlankField.
            objIN1.InsurancePlanID = dt.Rows[0]["Recordid"].ToString().Trim() + "^" + dt.Rows[0]["plancode"].ToString().Trim() + "^" + dt.Rows[0]["Plan_bin"].ToString().Trim() + "^" + dt.Rows[0]["Processor_Control"].ToString().Trim();
            objIN1.InsuranceCompanyID = dt.Rows[0]["Plan_bin"].ToString().Trim();
            objIN1.InsuranceCompanyName = BlankField;
            objIN1.InsuranceCompanyAddress = BlankField;
            objIN1.InsuranceCoContactPers = BlankField;
            objIN1.InsuranceCoPhoneNumber = BlankField;
            objIN1.GroupNumber = BlankField;
            objIN1.GroupName = BlankField;
            objIN1.InsuredGroupEmpID = BlankField;
            objIN1.InsuredGroupEmpName = BlankField;
            objIN1.PlanEffectiveDate = BlankField;
            objIN1.PlanExpirationDate = BlankField;
            objIN1.AuthorizationInformation = BlankField;
            objIN1.PlanType = BlankField;
            objIN1.NameOfInsured = BlankField;
            objIN1.InsuredRelationToPat = BlankField;
            objIN1.InsuredDateOfBirth = BlankField;
            objIN1.InsuredAddress = BlankField;
            objIN1.AssignmentOfBenefits = BlankField;
            objIN1.CoordinationOfBenefits = BlankField;
            objIN1.CoordOfBenPriority = BlankField;
            objIN1.NoticeOfAdmissionCode = BlankField;
            objIN1.NoticeOfAdmissionDate = BlankField;
            objIN1.RptOfEligibilityCode = BlankField;
            objIN1.RptOfEligibilityDate = BlankField;
            objIN1.ReleaseInformationCode = BlankField;
            objIN1.PreAdmitCertPAC = BlankField;
            objIN1.VerificationDate = BlankField;
            objIN1.VerificationBy = BlankField;
            objIN1.TypeOfAgreementCode = BlankField;
            objIN1.BillingStatus = BlankField;
            objIN1.LifetimeReserveDays = BlankField;
            objIN1.DelayBeforeLRDay = BlankField;
            objIN1.CompanyPlanCode = BlankField;
            objIN1.PolicyNumber = BlankField;
            objIN1.PolicyDeductible = BlankField;
            objIN1.PolicyLimitAmount = BlankField;
            objIN1.PolicyLimitDays = BlankField;
            objIN1.RoomRateSemiPrivate = BlankField;
            objIN1.RoomRatePrivate = BlankField;
            objIN1.InsuredEmployStatus = BlankField;
            objIN1.InsuredSex = BlankField;
            objIN1.InsuredEmployerAddr = BlankField;
            string strVal = objIN1.GetSegment(objIN1.GetType());
            return strVal;
        }
        /// <summary>
        /// Every IN2 field is BlankField, so the output is a segment whose fields are all empty
        /// once a composer removes the placeholder.
        /// </summary>
        public string GenerateIN2()
        {
            objIN2.InsuredEmployeeID = BlankField;
            objIN2.InsuredSocialSecurityNumber = BlankField;
            objIN2.InsuredEmployerName = BlankField;
            objIN2.EmployerInformationData = BlankField;
            objIN2.MailClaimParty = BlankField;
            objIN2.MedicareHealthInsCardNumber = BlankField;
            objIN2.MedicaidCaseName = BlankField;
            objIN2.MedicaidCaseNumber = BlankField;
            objIN2.ChampusSponsorName = BlankField;
            objIN2.ChampusIDNumber = BlankField;
            objIN2.DependentOfChampusRecipient = BlankField;
            objIN2.ChampusOrganization = BlankField;
            objIN2.ChampusStation = BlankField;
            objIN2.ChampusService = BlankField;
            objIN2.ChampusRankGrade = BlankField;
            objIN2.ChampusStatus = BlankField;
            objIN2.ChampusRetireDate = BlankField;
            objIN2.ChampusNonAvailCertOnFile = BlankField;
            objIN2.BabyCoverage = BlankField;
            objIN2.CombineBabyBill = BlankField;
            objIN2.BloodDeductible = BlankField;
            objIN2.SpecialCoverageApprovalName = BlankField;
            objIN2.SpecialCoverageApprovalTitle = BlankField;
            objIN2.NonCoveredInsuranceCode = BlankField;
            objIN2.PayorID = BlankField;
            objIN2.PayorSubscriberID = BlankField;
            objIN2.EligibilitySource = BlankField;
            objIN2.RoomCoverageTypeAmount = BlankField;
            objIN2.PolicyTypeAmount = BlankField;
            objIN2.DailyDeductible = BlankField;
            objIN2.LivingDependency = BlankField;
            objIN2.AmbulatoryStatus = BlankField;
            objIN2.Citizenship = BlankField;
            objIN2.PrimaryLanguage = BlankField;
            objIN2.LivingArrangement = BlankField;
            objIN2.PublicityIndicator = BlankField;
            objIN2.ProtectionIndicator = BlankField;
            objIN2.StudentIndicator = BlankField;
            objIN2.Religion = BlankField;
            objIN2.MotherMaidenName = BlankField;
            objIN2.Nationality = BlankField;
            objIN2.EthnicGroup = BlankField;
            objIN2.MaritalStatus = BlankField;
            objIN2.InsuredEmploymentStartDate = BlankField;
            objIN2.InsuredEmploymentStopDate = BlankField;
            objIN2.JobTitle = BlankField;
            objIN2.JobCodeClass = BlankField;
            objIN2.JobStatus = BlankField;
            objIN2.EmployerContactPersonName = BlankField;
            objIN2.EmployerContactPersonPhoneNumber = BlankField;
            objIN2.EmployerContactReason = BlankField;
            objIN2.InsuredContactPersonName = BlankField;
            objIN2.InsuredContactPersonTelephoneNumber = BlankField;
            objIN2.InsuredContactPersonReason = BlankField;
            objIN2.RelationshipToThePatientStartDate = BlankField;
            objIN2.RelationshipToThePatientStopDate = BlankField;
            objIN2.InsuranceCoContactReason = BlankField;
            objIN2.InsuranceCoContactPhoneNumber = BlankField;
            objIN2.PolicyScope = BlankField;
            objIN2.PolicySource = BlankField;
            objIN2.PatientMemberNumber = BlankField;
            objIN2.GuarantorRelationshipToInsured = BlankField;
            objIN2.InsuredTelephoneNumberHome = BlankField;
            objIN2.InsuredEmployerTelephoneNumber = BlankField;
            objIN2.MilitaryHandicappedProgram = BlankField;
            objIN2.SuspendFlag = BlankField;
            objIN2.CopayLimitFlag = BlankField;
            objIN2.StoplossLimitFlag = BlankField;
            objIN2.InsuredOrganizationNameAndID = BlankField;
            objIN2.InsuredEmployerOrganizationNameAndID = BlankField;
            objIN2.Race = BlankField;
            objIN2.HCFAPatientRelationshipToInsured = BlankField;
            string strVal = objIN2.GetSegment(objIN2.GetType());
            return strVal;
        }
        /// <summary>
        /// Every IN3 field is BlankField, so the segment carries no certification data.
        /// </summary>
        public string GenerateIN3()
        {
            objIN3.SetID = BlankField;
            objIN3.CertificationNumber = BlankField;
            objIN3.CertifiedBy = BlankField;
            objIN3.CertificationRequired = BlankField;
            objIN3.Penalty = BlankField;
            objIN3.CertificationDateTime = BlankField;
            objIN3.CertificationModifyDateTime = BlankField;
            objIN3.Operator = BlankField;
            objIN3.CertificationBeginDate = BlankField;
            objIN3.CertificationEndDate = BlankField;
            objIN3.Days = BlankField;
            objIN3.NonConcurCodeDescription = BlankField;
            objIN3.NonConcurEffectiveDateTime = BlankField;
            objIN3.PhysicianReviewer = BlankField;
            objIN3.CertificationContact = BlankField;
            objIN3.CertificationContactPhoneNumber = BlankField;
            objIN3.AppealReason = BlankField;
            objIN3.CertificationAgency = BlankField;
            objIN3.CertificationAgencyPhoneNumber = BlankField;
            objIN3.PreCertificationReqWindow = BlankField;
            objIN3.CaseManager = BlankField;
            objIN3.SecondOpinionDate = BlankField;
            objIN3.SecondOpinionStatus = BlankField;
            objIN3.SecondOpinionDocumentationReceived = BlankField;
            objIN3.SecondOpinionPhysician = BlankField;
            string strVal = objIN3.GetSegment(objIN3.GetType());
            return strVal;
        }
        /// <summary>
        /// Every GT1 field is BlankField, so the segment carries no guarantor data.
        /// </summary>
        public string GenerateGT1()
        {
            objGT1.SetIDGuarantor = BlankField;
            objGT1.GuarantorNumber = BlankField;
            objGT1.GuarantorName = BlankField;
            objGT1.GuarantorSpouseName = BlankField;
            objGT1.GuarantorAddress = BlankField;
            objGT1.GuarantorPhoneHome = BlankField;
            objGT1.GuarantorPhoneBus = BlankField;
            objGT1.GuarantorDateOfBirth = BlankField;
            objGT1.GuarantorSex = BlankField;
            objGT1.GuarantorType = BlankField;
            objGT1.GuarantorRelationship = BlankField;
            objGT1.GuarantorSSN = BlankField;
            objGT1.GuarantorDateBegin = BlankField;
            objGT1.GuarantorDateEnd = BlankField;
            objGT1.GuarantorPriority = BlankField;
            objGT1.GuarantorEmployerName = BlankField;
            objGT1.GuarantorEmployerAddr = BlankField;
            objGT1.GuarantorEmployerPhone = BlankField;
            objGT1.GuarantorEmployeeID = BlankField;
            objGT1.GuarantorEmploymtStatus = BlankField;
            string strVal = objGT1.GetSegment(objGT1.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds one AL1 per distinct allergy text for the patient, or a single "No Known
        /// Allergies" AL1 when none exist. The SNo column from Row_Number gives set ids 1, 2, 3 in
        /// alphabetical order of the text.
        /// </summary>
        public string GenerateAL1(string PatientID)
        {
            string strVal = "";
            // Merges three sources: type 2 allergies named from rx_drug, type 1 named from
            // Lexi_ALLERGY_CLASS, and type 3 free text. UNION drops identical texts, so a name
            // found in two sources gives one segment. A non-numeric PatientID becomes 0 through
            // SqlNumber, finds no rows, and the default segment is sent.
            DataTable dt = gen.ReturnDataTable(@"select Row_Number() Over(order by abc.AlergyText ) as SNo,abc.* from (
                                                  select d.Drug_Name  as 'AlergyText' from Rx_PatientAlergyMaster ra
                                                  inner join rx_drug d on ra.alergyid = d.recordid 
                                                  where alergytype = 2 and patientid = " + SqlNumber(PatientID) + @"
                                                  union 
                                                  select la.Search_name as 'AlergyText'  from Rx_PatientAlergyMaster ra 
                                                  inner join Lexi_ALLERGY_CLASS la on ra.alergyid = la.allergy_class_id
                                                  where alergytype = 1 and patientid = " + SqlNumber(PatientID) + @"
                                                  union
                                                  select AlergyText  from Rx_PatientAlergyMaster where alergytype = 3 and patientid = " + SqlNumber(PatientID) + @"
                                              )abc");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Text is trimmed and lower-cased. "nka" and "not known allergy" in any case
                    // become fixed phrases, and every other allergy is sent in lower case, e.g.
                    // "Penicillin " becomes "penicillin".
                    string alergy = row["AlergyText"].ToString().Trim().ToLower();
                    if (alergy == "nka") alergy = "No known Allergy";
                    if (alergy.ToLower().Trim() == "Not Known Allergy".ToLower().Trim()) alergy = "No Known Allergy";
                    objAL1.SetID = row["SNo"].ToString().Trim();
                    objAL1.AllergyType = BlankField;
                    // The text goes in the second component with an empty first component, e.g.
                    // ^penicillin.
                    objAL1.AllergyCodeMnemonicDescription = "^" + alergy;
                    objAL1.AllergySeverityCode = BlankField;
                    objAL1.AllergyReaction = BlankField;
                    objAL1.IdentificationDate = BlankField;
                    // Segments are appended in SNo order; the same objAL1 is refilled for each
                    // row.
                    strVal = strVal + objAL1.GetSegment(objAL1.GetType());
                }
            }
            else
            {
                // No allergy rows: one fixed segment with set id 1.
                objAL1.SetID = "1";
                objAL1.AllergyType = BlankField;
                objAL1.AllergyCodeMnemonicDescription = "^No Known Allergies";
                objAL1.AllergySeverityCode = BlankField;
                objAL1.AllergyReaction = BlankField;
                objAL1.IdentificationDate = BlankField;
                strVal = objAL1.GetSegment(objAL1.GetType());
            }
            return strVal;
        }
        /// <summary>
        /// Builds ORC from the first prescription row. OrderControl fills the first field, RecordID
        /// the placer order, and RxGroupID the filler order and group. dtRx needs a row and a
        /// parseable Fill_Date; dtPh and dtRxOther may be empty.
        /// </summary>
        public string GenerateORC(string MachineID, string RPH, string OrderControl, DataTable dtRx, DataTable dtPh, DataTable DtDispillTime, DataTable dtRxOther, string ReceivingApplication)
        {
            objORC.SetID = OrderControl;
            objORC.PlacerOrder = dtRx.Rows[0]["RecordID"].ToString().Trim();
            // ReceivingApplication arrives lower-cased from GenerateRDE, and both sides are
            // lower-cased here as well. For the three names listed, a new order ("NW") that was
            // copied from another prescription takes that source's RxGroupID, so both orders share
            // one group.
            if (ReceivingApplication.ToLower().Trim() == "Yardi".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "EHRX".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "QUICKMAR".ToLower().Trim())
            {
                objORC.FillerOrder = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
                objORC.PlacerGroup = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
                // A failed lookup is ignored and leaves the group ids taken from dtRx.
                try
                {
                    if (OrderControl == "NW")
                    {
                        if (dtRx.Rows[0]["SameDataFromRxID"].ToString().Trim() != "" && dtRx.Rows[0]["SameDataFromRxID"].ToString().Trim() != "0")
                        {
                            DataTable da = gen.ReturnDataTable("select RxGroupID from rx_process where recordid =" + SqlNumber(dtRx.Rows[0]["SameDataFromRxID"].ToString().Trim()) + "");
                            if (da.Rows.Count > 0)
                            {
                                objORC.FillerOrder = da.Rows[0]["RxGroupID"].ToString().Trim();
                                objORC.PlacerGroup = da.Rows[0]["RxGroupID"].ToString().Trim();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Other receivers always get the prescription's own RxGroupID.
                objORC.FillerOrder = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
                objORC.PlacerGroup = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
            }
            objORC.OrderStatus = BlankField;
            objORC.ResponseFlag = BlankField;
            string timingQty = "";
            // PRN orders send "PRN" unless they also carry an other-time schedule with format 1, 2
            // or 3. Non-PRN orders send the dose times from GetTimeFormat. A format of "0", an
            // empty format or a missing rx_rxother row all fall back to "PRN".
            if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
            {
                if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                {
                    string OtherTimeFormat = dtRxOther.Rows.Count > 0 ? dtRxOther.Rows[0]["OtherTimeFormat"].ToString() : "";
                    if (dtRxOther.Rows.Count > 0 && OtherTimeFormat != "" && OtherTimeFormat != "0")
                    {
                        string other = "";
                        // Formats 1, 2 and 3 give the repeats D^2, D^14 and M^15; any other
                        // non-zero value gives PRN.
                        if (OtherTimeFormat == "1")
                        {
                            other = "D^2";
                        }
                        else if (OtherTimeFormat == "2")
                        {
                            other = "D^14";
                        }
                        else if (OtherTimeFormat == "3")
                        {
                            other = "M^15";
                        }
                        else
                        {
                            timingQty = "PRN";
                        }
                        if (timingQty == "")
                        {
                            try
                            {
                                // A fixed date is prefixed so that only the time is parsed. E.g.
                                // OtherTimeQty "2", OtherTimeInfo "9:00 PM" and format "2" give
                                // 2~2100~D^14.
                                DateTime t = Convert.ToDateTime("01/01/2000 " + dtRxOther.Rows[0]["OtherTimeInfo"].ToString());
                                timingQty = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + t.ToString("HHmm") + "~" + other + "" ?? "";
                            }
                            catch
                            {
                                // When the time text does not parse, it is sent as stored, e.g.
                                // 2~evening~D^14.
                                timingQty = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + dtRxOther.Rows[0]["OtherTimeInfo"].ToString() + "~" + other + "" ?? "";
                            }
                        }
                    }
                    else
                    {
                        timingQty = "PRN";
                    }
                }
                else
                {
                    timingQty = "PRN";
                }
            }
            else
            {
                // Dashes are removed from the timings before they are split. Each time is paired
                // with its quantity and day rule to form the qty~time~days#... string described at
                // GetTimeFormat.
                timingQty = GetTimeFormat(dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime);
            }
            objORC.TimingQuantity = timingQty;
            objORC.Parent = dtRx.Rows[0]["ParentRxID"].ToString().Trim();
            // Fill_Date must parse: an invalid value throws and aborts the RDE message. The result
            // is yyyyMMdd followed by HHmmss.
            objORC.DateTimeOfTransaction = Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("HHmmss");
            objORC.EntertedBy = RPH;
            objORC.VerifiedBy = RPH;
            // The prescriber is sent as NPI^Last^First^Middle, and isnull keeps missing parts
            // empty.
            DataTable pres = gen.ReturnDataTable("select isnull(NPI,'') as 'NPI',isnull(LName,'') as 'LName',isnull(FName,'') as 'FName',isnull(MName,'') as 'MName' from rx_prescriber where recordid =" + SqlNumber(dtRx.Rows[0]["prescriberid"].ToString()));
            if (pres.Rows.Count > 0)
            {
                objORC.OrderingProvider = pres.Rows[0]["NPI"].ToString().Trim() + "^" + pres.Rows[0]["LName"].ToString().Trim() + "^" + pres.Rows[0]["FName"].ToString().Trim() + "^" + pres.Rows[0]["MName"].ToString().Trim();
            }
            // Location, phone, organisation and effective time come from the first pharmacy row,
            // and only when such a row exists.
            if (dtPh.Rows.Count > 0)
            {
                objORC.EnterersLocation = dtPh.Rows[0]["state"].ToString().Trim();
                objORC.CallBackPhoneNumber = dtPh.Rows[0]["Phone"].ToString().Replace("-", "").Trim();
                objORC.OrderEffectiveDateTime = CurrentDate.ToString("yyyyMMdd") + CurrentDate.ToString("HHmmss");
                objORC.OrderControlCodeReason = BlankField;
                objORC.EnteringOrganization = dtPh.Rows[0]["Name"].ToString().Trim();
            }
            // MachineID is the entering device, and RPH fills entered-by, verified-by and
            // action-by.
            objORC.EnteringDevice = MachineID;
            objORC.ActionBy = RPH;
            string strVal = objORC.GetSegment(objORC.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds RXO from the prescription row, and a null table returns "". dtPh must contain at
        /// least one row, because its first row's DEA is read directly.
        /// </summary>
        public string GenerateRXO(DataTable dtRx, string RPH, DataTable dtPh)
        {
            if (dtRx == null) return "";
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            // Give code is the NDC without dashes, then ^ and the drug name, e.g. 12345-678-90 and
            // "Drug X" give 1234567890^Drug X.
            objRXO.RequestedGiveCode = dtRx.Rows[0]["NDC_ProductID"].ToString().Replace("-", "").Trim() + "^" + dtRx.Rows[0]["Drug_Name"].ToString().Trim();
            objRXO.RequestedGiveAmountMinimum = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXO.RequestedGiveAmountMaximum = BlankField;
            // Unit_Of_Measure holds an rx_master record id. Its SortColumn1 value is sent as the
            // unit, or an empty string when the id is empty, "0" or unknown.
            objRXO.RequestedGiveUnits = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Trim());
            objRXO.RequestedDosageForm = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim();
            objRXO.ProviderPharmacyTreatmentInstructions = "^" + dtRx.Rows[0]["Siginfo"].ToString().Trim();
            objRXO.ProviderAdministrationInstructions = "^" + dtRx.Rows[0]["Siginfo"].ToString().Trim();
            objRXO.DeliverToLocation = BlankField;
            // DAW values "206", "212" and "205" send N (no substitution); every other value,
            // including empty, sends G.
            if (dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "206" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "212" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "205")
            {
                objRXO.AllowSubstitutions = "N";
            }
            else
            {
                objRXO.AllowSubstitutions = "G";
            }
            objRXO.RequestedDispenseCode = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim();
            objRXO.RequestedDispenseAmount = dtRx.Rows[0]["qtyfilled"].ToString().Replace("-", "").Trim();
            objRXO.RequestedDispenseUnits = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Trim());
            objRXO.NumberOfRefills = dtRx.Rows[0]["refills"].ToString().Trim();
            objRXO.OrderingProviderDEANumber = dtPh.Rows[0]["DEA"] == null ? "" : dtPh.Rows[0]["DEA"].ToString().Trim();
            objRXO.PharmacistTreatmentProviderVerifierID = RPH;
            objRXO.NeedsHumanReview = "N";
            objRXO.RequestedGivePerTimeUnit = BlankField;
            objRXO.RequestedGiveStrength = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXO.RequestedGiveStrengthUnits = BlankField;
            objRXO.Indication = BlankField;
            objRXO.RequestedGiveRateAmount = BlankField;
            objRXO.RequestedGiveRateUnits = BlankField;
            string strVal = objRXO.GetSegment(objRXO.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds RXR from a route code. A non-empty route is sent as both route and site, then the
        /// site becomes the description from hl7_master table 0162 when a matching active row
        /// exists. An empty route sends PO and Oral. Any exception, including one from a null
        /// Route, returns "" and the segment is left out.
        /// </summary>
        public string GenerateRXR(string Route)
        {
            try
            {

                if (Route.Trim() != "")
                {
                    objRXR.Route = Route;
                    objRXR.Site = Route;
                    // SqlText doubles any quote in the route before it goes inside the quoted
                    // literal.
                    DataTable dtRout = gen.ReturnDataTable("select Description from hl7_master where status=1 and TableNo='0162' and Code='" + SqlText(Route) + "'");
                    if (dtRout.Rows.Count > 0)
                    {
                        objRXR.Site = dtRout.Rows[0]["Description"].ToString().Trim();
                    }
                }
                else
                {
                    objRXR.Route = "PO";
                    objRXR.Site = "Oral";
                }

                objRXR.AdministrationDevice = BlankField;
                objRXR.AdministrationMethod = BlankField;
                string strVal = objRXR.GetSegment(objRXR.GetType());
                return strVal;
            }
            catch { return ""; }
        }
        /// <summary>
        /// Builds RXC for a prescription component, with RXComponentType supplied by the caller.
        /// Amount and strength both use DrugStrength, and the strength-units field carries the
        /// dosage form.
        /// </summary>
        public string GenerateRXC(DataTable dtRx, string RXComponentType)
        {
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            objRXC.RXComponentType = RXComponentType;
            objRXC.ComponentCode = dtRx.Rows[0]["NDC_ProductID"].ToString().Replace("-", "").Trim() + "^" + dtRx.Rows[0]["Drug_Name"].ToString().Trim();
            objRXC.ComponentAmount = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXC.ComponentUnits = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Trim());
            objRXC.ComponentStrength = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXC.ComponentStrengthUnits = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim();
            string strVal = objRXC.GetSegment(objRXC.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds RXE from the prescription row. QuantityTiming follows the same rules as ORC,
        /// except that the name checked below gets BlankField there. ReceivingApplication is
        /// expected lower-cased, as GenerateRDE passes it.
        /// </summary>
        public string GenerateRXE(DataTable dtRx, DataTable DtDispillTime, DataTable dtRxOther, string ReceivingApplication)
        {
            string TimeStr = "";
            if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
            {
                if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                {
                    string OtherTimeFormat = dtRxOther.Rows.Count > 0 ? dtRxOther.Rows[0]["OtherTimeFormat"].ToString() : "";
                    if (dtRxOther.Rows.Count > 0 && OtherTimeFormat != "" && OtherTimeFormat != "0")
                    {
                        string other = "";
                        if (OtherTimeFormat == "1")
                        {
                            other = "D^2";
                        }
                        else if (OtherTimeFormat == "2")
                        {
                            other = "D^14";
                        }
                        else if (OtherTimeFormat == "3")
                        {
                            other = "M^15";
                        }
                        else
                        {
                            TimeStr = "PRN";
                        }
                        if (TimeStr == "")
                        {
                            try
                            {
                                DateTime t = Convert.ToDateTime("01/01/2000 " + dtRxOther.Rows[0]["OtherTimeInfo"].ToString());
                                TimeStr = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + t.ToString("HHmm") + "~" + other + "" ?? "";
                            }
                            catch
                            {
                                TimeStr = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + dtRxOther.Rows[0]["OtherTimeInfo"].ToString() + "~" + other + "" ?? "";
                            }
                        }
                    }
                    else
                    {
                        TimeStr = "PRN";
                    }
                }
                else
                {
                    TimeStr = "PRN";
                }
            }
            else
            {
                TimeStr = GetTimeFormat(dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime);
            }
            if (ReceivingApplication.ToLower().Trim() == "QUICKMAR".ToLower().Trim())
            {
                objRXE.QuantityTiming = BlankField;
            }
            else
                objRXE.QuantityTiming = TimeStr;
            objRXE.GiveCode = dtRx.Rows[0]["NDC_ProductID"].ToString().Replace("-", "").Trim() + "^" + dtRx.Rows[0]["Drug_Name"].ToString().Trim();
            objRXE.GiveAmountMinimum = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXE.GiveAmountMaximum = BlankField;
            objRXE.GiveUnits = BlankField;
            // The dosage form is cut to its first 20 characters; shorter values pass unchanged.
            if (dtRx.Rows[0]["DrugDosageForm"].ToString().Trim().Length > 20)
                objRXE.GiveDosageForm = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim().Substring(0, 20);
            else
                objRXE.GiveDosageForm = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim();
            objRXE.ProviderAdministrationInstructions = dtRx.Rows[0]["Siginfo"].ToString().Trim();
            objRXE.DeliverToLocation = BlankField;
            if (dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "206" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "212" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "205")
            {
                objRXE.SubstitutionStatus = "N";
            }
            else
            {
                objRXE.SubstitutionStatus = "G";
            }
            objRXE.DispenseAmount = dtRx.Rows[0]["qtyfilled"].ToString().Replace("-", "").Trim();
            // Dispense units from rx_master are sent only to the two names in the condition; every
            // other receiver gets BlankField.
            if (ReceivingApplication.ToLower().Trim() == "Yardi".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "EHRX".ToLower().Trim())
            {
                objRXE.DispenseUnits = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Trim());
            }
            else
            {
                objRXE.DispenseUnits = BlankField;
            }
            objRXE.NumberOfRefills = dtRx.Rows[0]["refills"].ToString().Replace("-", "").Trim();
            objRXE.OrderingProviderDEANumber = BlankField;
            try
            {
                // isnull(DEA_Number, NPI) sends the NPI when the prescriber has no DEA number,
                // giving DEA^Last^First^Middle. Query errors are swallowed and leave the
                // BlankField set above.
                DataTable pres = gen.ReturnDataTable("select isnull(DEA_Number,NPI) as 'DEA',isnull(NPI,'') as 'NPI',isnull(LName,'') as 'LName',isnull(FName,'') as 'FName',isnull(MName,'') as 'MName' from rx_prescriber where recordid =" + SqlNumber(dtRx.Rows[0]["prescriberid"].ToString()));
                if (pres.Rows.Count > 0)
                {
                    objRXE.OrderingProviderDEANumber = pres.Rows[0]["DEA"].ToString().Trim() + "^" + pres.Rows[0]["LName"].ToString().Trim() + "^" + pres.Rows[0]["FName"].ToString().Trim() + "^" + pres.Rows[0]["MName"].ToString().Trim();
                }
            }
            catch
            {
            }
            objRXE.PharmacistTreatmentSupplierVerifierID = BlankField;
            // Both branches send RxGroupID as the prescription number.
            if (ReceivingApplication.ToLower().Trim() == "Yardi".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "EHRX".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "QUICKMAR".ToLower().Trim())
            {
                objRXE.PrescriptionNumber = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
            }
            else
            {
                objRXE.PrescriptionNumber = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
            }

            // The refills value fills both the ordered count and the remaining count.
            objRXE.NumberOfRefillsRemaining = dtRx.Rows[0]["refills"].ToString().Replace("-", "").Trim();
            objRXE.NumberOfRefillsDosesDispensed = BlankField;
            objRXE.DTofMostRecentRefillORDoseDispensed = BlankField;
            objRXE.TotalDailyDose = BlankField;
            objRXE.NeedsHumanReview = BlankField;
            objRXE.PharmacyTreatmentSupplierSpecialDispensingInstructions = BlankField;
            objRXE.GivePerTimeUnit = BlankField;
            objRXE.GiveRateAmount = BlankField;
            objRXE.GiveRateUnits = BlankField;
            objRXE.GiveStrength = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXE.GiveStrengthUnits = BlankField;
            objRXE.GiveIndication = BlankField;
            objRXE.DispensePackageSize = BlankField;
            objRXE.DispensePackageSizeUnit = BlankField;
            objRXE.DispenseMethod = BlankField;
            string strVal = objRXE.GetSegment(objRXE.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds RXD from the prescription row and the pharmacy table. Fill_Date must parse, since
        /// it fills both the dispense time and the expiration field. DispensingProvider is the
        /// pharmacy npi followed by RPH, e.g. 123^RPH1, or BlankField when there is no pharmacy
        /// row.
        /// </summary>
        public string GenerateRXD(DataTable dtRx, DataTable dtPharmacy, string RPH)
        {
            objRXD.DispenseSubIDCounter = "1";
            // The barcode with its dashes removed is the give code.
            objRXD.DispenseGiveCode = dtRx.Rows[0]["barcode"].ToString().Replace("-", "").Trim();
            objRXD.DateTimeDispensed = Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("HHmmss");
            objRXD.ActualDispenseAmount = dtRx.Rows[0]["qtyfilled"].ToString().Replace("-", "").Trim();
            // Dashes are removed from Unit_Of_Measure before the rx_master lookup here and for the
            // package unit; the strength unit lookup uses the value as stored.
            objRXD.ActualDispenseUnits = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Replace("-", "").Trim());
            objRXD.ActualDosageForm = dtRx.Rows[0]["DrugDosageForm"].ToString().Trim();
            objRXD.PrescriptionNumber = dtRx.Rows[0]["RxGroupID"].ToString().Trim();
            objRXD.NumberOfRefillsRemaining = dtRx.Rows[0]["refills"].ToString().Replace("-", "").Trim();
            objRXD.DispenseNotes = BlankField;
            if (dtPharmacy.Rows.Count > 0)
            {
                objRXD.DispensingProvider = dtPharmacy.Rows[0]["npi"].ToString().Trim() + "^" + RPH;
            }
            else
            {
                objRXD.DispensingProvider = BlankField;
            }
            if (dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "206" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "212" || dtRx.Rows[0]["daw"].ToString().Replace("-", "").Trim() == "205")
            {
                objRXD.SubstitutionStatus = "N";
            }
            else
            {
                objRXD.SubstitutionStatus = "G";
            }
            objRXD.TotalDailyDose = dtRx.Rows[0]["qtyfilled"].ToString().Replace("-", "").Trim();
            objRXD.DispenseToLocation = BlankField;
            objRXD.NeedsHumanReview = "N";
            objRXD.PharmacyTreatmentSupplierSpecialDispensingInstructions = dtRx.Rows[0]["Siginfo"].ToString().Trim();
            objRXD.ActualStrength = dtRx.Rows[0]["DrugStrength"].ToString().Trim();
            objRXD.ActualStrengthUnit = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Trim());
            objRXD.SubstanceLotNumber = dtRx.Rows[0]["Lot"].ToString().Trim();
            objRXD.SubstanceExpirationDate = Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd");
            objRXD.SubstanceManufacturerName = dtRx.Rows[0]["Manufacturer"].ToString().Trim();
            objRXD.Indication = BlankField;
            objRXD.DispensePackageSize = dtRx.Rows[0]["Pkg_Size"].ToString().Trim();
            objRXD.DispensePackageSizeUnit = GetMasterColumnValue(dtMaster, "SortColumn1", dtRx.Rows[0]["Unit_Of_Measure"].ToString().Replace("-", "").Trim());
            objRXD.DispensePackageMethod = BlankField;
            string strVal = objRXD.GetSegment(objRXD.GetType());
            return strVal;
        }
        /// <summary>
        /// Every OBX field is BlankField, so the segment carries no observation.
        /// </summary>
        public string GenerateOBX()
        {
            objOBX.SetID = BlankField;
            objOBX.ValueType = BlankField;
            objOBX.ObservationIdentifier = BlankField;
            objOBX.ObservationSubid = BlankField;
            objOBX.observationResult = BlankField;
            objOBX.Units = BlankField;
            objOBX.ReferenceRange = BlankField;
            objOBX.AbnormalFlags = BlankField;
            objOBX.Probability = BlankField;
            objOBX.NatureOfAbnormalTest = BlankField;
            objOBX.ObserveResultStatus = BlankField;
            objOBX.DateLastNormalValue = BlankField;
            string strVal = objOBX.GetSegment(objOBX.GetType());
            return strVal;
        }
        /// <summary>
        /// Every CTI field is BlankField, so the segment carries no trial data.
        /// </summary>
        public string GenerateCTI()
        {
            objCTI.SponsorStudyIdentifier = BlankField;
            objCTI.StudyPhaseIdentifier = BlankField;
            objCTI.StudyScheduledTimePoint = BlankField;
            string strVal = objCTI.GetSegment(objCTI.GetType());
            return strVal;
        }
        /// <summary>
        /// Builds the timing (TQ1) part of an RDE message. A receiver whose name upper-cases to the
        /// one tested below is handed to GenerateTQ_QuickMar. The two names checked later get
        /// hand-built TQ1 lines; other receivers get one template segment per time group. Active
        /// split-sig rows replace the single schedule with up to six lines.
        /// </summary>
        public string GenerateTQ(DataTable dtSplit, DataTable dtRx, DataTable DtDispillTime, string SigCode, DataTable dtRxOther, string OrderControl, string ReceivingApplication)
        {
            if (ReceivingApplication.ToUpper().Trim() == "QUICKMAR")
            {
                return GenerateTQ_QuickMar(dtSplit, dtRx, DtDispillTime, SigCode, dtRxOther, OrderControl, ReceivingApplication.ToLower().Trim());
            }
            else
            {
                string myTime = "";
                // The start defaults to Fill_Date; a PRN other-time schedule can replace it with
                // OtherTimeStartDate.
                objTQ.ServiceStartDateTime = Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("HHmmss");
                if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                    {
                        string OtherTimeFormat = dtRxOther.Rows.Count > 0 ? dtRxOther.Rows[0]["OtherTimeFormat"].ToString() : "";
                        // Unlike GenerateORC and GenerateRXE, format "0" is accepted here and
                        // repeats every Days days, e.g. Days "3" gives D^3. Formats 1 to 8 map to
                        // fixed repeats.
                        if (dtRxOther.Rows.Count > 0 && OtherTimeFormat != "")
                        {
                            string other = "";
                            if (OtherTimeFormat == "0")
                            {
                                other = "D^" + dtRx.Rows[0]["Days"].ToString().Trim() + "";
                            }
                            else if (OtherTimeFormat == "1")
                            {
                                other = "D^2";
                            }
                            else if (OtherTimeFormat == "2")
                            {
                                other = "D^14";
                            }
                            else if (OtherTimeFormat == "3")
                            {
                                other = "M^15";
                            }
                            else if (OtherTimeFormat == "4")
                            {
                                other = "D^3";
                            }
                            else if (OtherTimeFormat == "5")
                            {
                                other = "D^7";
                            }
                            else if (OtherTimeFormat == "6")
                            {
                                other = "M^15";
                            }
                            else if (OtherTimeFormat == "7")
                            {
                                other = "D^7";
                            }
                            else if (OtherTimeFormat == "8")
                            {
                                other = "D^2";
                            }
                            else
                            {
                                // An unmapped format is treated as PRN, with the quantity in front
                                // when one is stored, e.g. 2~PRN.
                                if (dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() != "")
                                    myTime = dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() + "~PRN";
                                else
                                    myTime = "PRN";
                            }
                            if (myTime == "")
                            {
                                try
                                {
                                    // OtherTimeStartDate replaces the start only when it parses;
                                    // otherwise Fill_Date stays.
                                    objTQ.ServiceStartDateTime = Convert.ToDateTime(dtRxOther.Rows[0]["OtherTimeStartDate"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRxOther.Rows[0]["OtherTimeStartDate"].ToString().Trim()).ToString("HHmmss");
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // E.g. OtherTimeQty "1", OtherTimeInfo "8:30 AM" and format
                                    // "5" give 1~0830~D^7.
                                    DateTime t = Convert.ToDateTime("01/01/2000 " + dtRxOther.Rows[0]["OtherTimeInfo"].ToString());
                                    myTime = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + t.ToString("HHmm") + "~" + other + "" ?? "";
                                }
                                catch
                                {
                                    // An unparseable time is replaced by PrnType here, not by the
                                    // raw text as in GenerateORC.
                                    myTime = dtRxOther.Rows[0]["OtherTimeQty"].ToString() + "~" + dtRx.Rows[0]["PrnType"].ToString().Trim() + "~" + other + "" ?? "";
                                }
                            }
                        }
                        else
                        {
                            // No usable format: quantity~PRN when a quantity is stored, plain PRN
                            // otherwise. The same rule applies below to PRN orders without an
                            // other-time schedule.
                            if (dtRxOther.Rows.Count > 0)
                            {
                                if (dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() != "")
                                    myTime = dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() + "~PRN";
                                else
                                    myTime = "PRN";
                            }
                            else
                            {
                                myTime = "PRN";
                            }
                        }
                    }
                    else
                    {
                        if (dtRxOther.Rows.Count > 0)
                        {
                            if (dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() != "")
                                myTime = dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() + "~PRN";
                            else
                                myTime = "PRN";
                        }
                        else
                        {
                            myTime = "PRN";
                        }
                    }
                }
                else
                {
                    // Scheduled orders get grouped times from GetDistinctTimeFormat, which also
                    // rebuilds DtMARTime.
                    myTime = GetDistinctTimeFormat(dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime);
                }

                // A PRN value that contains "PRN" keeps the $RXTIMINGS$ placeholder so the final
                // split can fill it in. A scheduled PRN value such as 1~0830~D^7 goes straight
                // into ExplicitTime with '#' removed and priority T.
                if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    if (myTime.Contains("PRN"))
                    {
                        objTQ.ExplicitTime = "$RXTIMINGS$";
                        objTQ.ServicePriority = "PRN";

                    }
                    else if (myTime != "PRN" && myTime != "")
                    {
                        objTQ.PriorityIntegerOfCriticality = BlankField;
                        objTQ.ExplicitTime = myTime.Replace("#", "");
                        objTQ.ServicePriority = "T";
                        objTQ.PriorityIntegerOfCriticality = "T";
                    }
                    objTQ.SetID = "1";
                }
                else
                {
                    // Scheduled orders always use placeholders: $RXTIMINGS$ for the time group and
                    // $ICOUNTER$ for the set id, both replaced per group at the end. Priority is T
                    // when timings exist and R when there are none.
                    objTQ.PriorityIntegerOfCriticality = BlankField;
                    objTQ.ExplicitTime = "$RXTIMINGS$";
                    if (dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim() != "")
                    {
                        objTQ.ServicePriority = "T";
                        objTQ.PriorityIntegerOfCriticality = "T";
                    }
                    else
                    {
                        objTQ.ServicePriority = "R";
                    }
                    objTQ.SetID = "$ICOUNTER$";
                }

                objTQ.ServiceQuantity = dtRx.Rows[0]["qtyfilled"].ToString().Replace("-", "").Trim();
                // Units come from the fixed code map in GetUnitOfMeasureCode, not from rx_master.
                objTQ.ServiceQuantityUnits = GetUnitOfMeasureCode(dtRx.Rows[0]["Unit_Of_Measure"].ToString().Replace("-", "").Trim());
                objTQ.RepeatPattern = SigCode;
                objTQ.ServiceDuration = dtRx.Rows[0]["Days"].ToString().Replace("-", "").Trim();
                // ServiceDurationUnits carries NDC^drug name, the same text as the RXE give code.
                objTQ.ServiceDurationUnits = dtRx.Rows[0]["NDC_ProductID"].ToString().Replace("-", "").Trim() + "^" + dtRx.Rows[0]["Drug_Name"].ToString().Trim();
                // DiscontinueDate must parse. An order control of "dc" in any case replaces it
                // with the local current time.
                objTQ.ServiceEndDateTime = Convert.ToDateTime(dtRx.Rows[0]["DiscontinueDate"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["DiscontinueDate"].ToString().Trim()).ToString("HHmmss");
                if (OrderControl.ToLower() == "dc")
                {
                    objTQ.ServiceEndDateTime = System.DateTime.Now.ToString("yyyyMMdd") + System.DateTime.Now.ToString("HHmmss");
                }
                objTQ.PriorityCriticalityUnits = BlankField;
                objTQ.ServiceConditionText = BlankField;
                // Only PRN other-time orders append PrnType to the sig, e.g. sig "TAKE 1" and
                // PrnType "PAIN" give "TAKE 1 - PAIN".
                if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1" && dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    if (dtRx.Rows[0]["PrnType"].ToString().Trim() != "")
                        objTQ.ServiceText = dtRx.Rows[0]["Siginfo"].ToString().Trim() + " - " + dtRx.Rows[0]["PrnType"].ToString().Trim() + "";
                    else
                        objTQ.ServiceText = dtRx.Rows[0]["Siginfo"].ToString().Trim();
                }
                else
                    objTQ.ServiceText = dtRx.Rows[0]["Siginfo"].ToString().Trim();
                // Conjunction C and total occurrence 1 are fixed for every segment.
                objTQ.Conjunction = "C";
                objTQ.ServiceOccurrenceDuration = BlankField;
                objTQ.ServiceTotalOccurrence = "1";
                // For the two names in the condition, the priority restarts at R and each TQ1 line
                // is written directly in the order TQ1|set|qty^units|repeat|times|duration|give
                // code|start|end|priority|criticality|text|||C||1, ending with the <CR> marker.
                if (ReceivingApplication.ToLower().Trim() == "Yardi".ToLower().Trim() || ReceivingApplication.ToLower().Trim() == "EHRX".ToLower().Trim())
                {
                    objTQ.ServicePriority = "R";
                    // Active split-sig rows replace the prescription's own schedule. Slots Sig1 to
                    // Sig6 are checked in order, and a slot is sent only when both its sig and its
                    // time are set. j counts only sent slots, so when Sig2 is skipped Sig3 gets
                    // set id 2.
                    if (dtSplit.Rows.Count > 0)
                    {
                        string strtemp = "";
                        int j = 1;
                        if (dtSplit.Rows[0]["Sig1"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig1Time"].ToString().Trim() != "")
                        {
                            // Once a slot's time is PRN, the priority stays PRN for that slot and
                            // every later one, since no later step sets it back.
                            if (dtSplit.Rows[0]["Sig1Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            // Slot times go through GetDistinctTimeFormatYardi, so grouped times
                            // are joined by '~'. The slot's start and end dates must parse, or the
                            // whole call throws.
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty1"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode1"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig1Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig1"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig2"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig2Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig2Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty2"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode2"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig2Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig2"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig3"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig3Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig3Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty3"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode3"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig3Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig3"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig4"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig4Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig4Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty4"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode4"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig4Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig4"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig5"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig5Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig5Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty5"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode5"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig5Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig5"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig6"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig6Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig6Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty6"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode6"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig6Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig6"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        // The hand-built lines are returned directly, without using the segment
                        // object's template.
                        return strtemp;
                    }
                    else
                    {
                        // Without split rows: PRN orders send PRN, and others send the grouped
                        // times with priority R. The quantity is always 1 with the units.
                        if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                        {
                            myTime = "PRN";
                            objTQ.ServicePriority = "PRN";
                        }
                        else
                        {
                            myTime = GetDistinctTimeFormatYardi(dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime);
                            objTQ.ServicePriority = "R";
                        }
                        return "TQ1|1|1^" + objTQ.ServiceQuantityUnits + "|" + objTQ.RepeatPattern + "|" + myTime + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + objTQ.ServiceStartDateTime + "|" + objTQ.ServiceEndDateTime + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + objTQ.ServiceText + "|||C||1<CR>";
                    }
                }
                else
                {
                    // Other receivers with split rows get the same hand-built lines as above, but
                    // without the reset to R, so the priority chosen earlier is kept.
                    if (dtSplit.Rows.Count > 0)
                    {
                        string strtemp = "";
                        int j = 1;
                        if (dtSplit.Rows[0]["Sig1"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig1Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig1Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty1"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode1"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig1Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig1"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig2"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig2Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig2Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty2"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode2"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig2Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig2"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig3"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig3Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig3Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty3"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode3"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig3Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig3"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig4"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig4Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig4Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty4"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode4"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig4Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig4"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig5"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig5Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig5Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty5"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode5"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig5Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig5"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        if (dtSplit.Rows[0]["Sig6"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig6Time"].ToString().Trim() != "")
                        {
                            if (dtSplit.Rows[0]["Sig6Time"].ToString().Trim().ToUpper() == "PRN")
                                objTQ.ServicePriority = "PRN";
                            strtemp = strtemp + "TQ1|" + j.ToString() + "|" + dtSplit.Rows[0]["Qty6"].ToString().Trim() + "^" + objTQ.ServiceQuantityUnits + "|" + dtSplit.Rows[0]["SigCode6"].ToString().Trim() + "|" + GetDistinctTimeFormatYardi(dtSplit.Rows[0]["Sig6Time"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime) + "|" + objTQ.ServiceDuration + "|" + objTQ.ServiceDurationUnits + "|" + Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("HHmmss") + "|" + Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("HHmmss") + "|" + objTQ.ServicePriority + "|" + objTQ.PriorityIntegerOfCriticality + "|" + dtSplit.Rows[0]["Sig6"].ToString().Trim() + "|||C||1<CR>";
                            j++;
                        }
                        return strtemp;
                    }
                    else
                    {
                        // Renders the template once, then emits one copy per '#'-separated group.
                        // E.g. myTime 1~0800,2000~D^1#2~1200~D^1 gives two segments, the first
                        // with set id 1 and time 1~0800,2000~D^1. PRN values contain no '#' and
                        // give a single segment.
                        string strVal2 = objTQ.GetSegment(objTQ.GetType());
                        string OutputValue = "";
                        string[] times = myTime.Split(new char[] { '#' });
                        int j = 1;
                        foreach (string tm in times)
                        {
                            OutputValue += strVal2.Replace("$RXTIMINGS$", tm).Replace("$ICOUNTER$", j.ToString());
                            j++;
                        }
                        return OutputValue;
                    }
                }
            }
        }
        /// <summary>
        /// Builds TQ1 segments in the layout for the receiver that GenerateTQ routes here. The
        /// start is the first fill of the prescription group. Split sigs give one segment per
        /// filled slot, scheduled orders one per DtMARTime group, and PRN or other-time orders a
        /// single segment with descriptive instructions.
        /// </summary>
        public string GenerateTQ_QuickMar(DataTable dtSplit, DataTable dtRx, DataTable DtDispillTime, string SigCode, DataTable dtRxOther, string OrderControl, string ReceivingApplication)
        {

            objTQ1.StartDateTime = Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["Fill_Date"].ToString().Trim()).ToString("HHmmss");
            try
            {
                // The oldest rx_process row in the same RxGroupID (lowest RecordID) supplies the
                // start, so refills carry the first fill's date; any error keeps Fill_Date.
                DataTable dt = gen.ReturnDataTable("select Fill_Date,RxPrintID from rx_process where RxGroupID ='" + SqlText(dtRx.Rows[0]["RxGroupID"].ToString().Trim()) + "' order by RecordID asc ");
                if (dt.Rows.Count > 0)
                {
                    objTQ1.StartDateTime = Convert.ToDateTime(dt.Rows[0]["Fill_Date"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dt.Rows[0]["Fill_Date"].ToString().Trim()).ToString("HHmmss");
                }
            }
            catch
            {

            }
            // The quantity defaults to 1; it is replaced later by OtherTimeQty or by each group's
            // or slot's quantity.
            objTQ1.Quantity = "1";

            if (dtSplit.Rows.Count > 0)
            {
                // With split rows these three fields hold placeholders that the slot loop near the
                // end replaces.
                objTQ1.AdminTimes = "$AdminTimes$";
                objTQ1.Instructions = "$Instructions$";
                objTQ1.SequenceNumber = "$SequenceNumber$";
            }
            else
            {
                objTQ1.SequenceNumber = "1";
                string myTime = "";
                string OtherTimeDescription = "";
                // Other-time schedules are checked before PRN here, so an other-time order that is
                // not PRN still gets an admin time of PRN or the parsed time.
                if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                {
                    myTime = "PRN";
                    string OtherTimeFormat = dtRxOther.Rows.Count > 0 ? dtRxOther.Rows[0]["OtherTimeFormat"].ToString() : "";
                    if (dtRxOther.Rows.Count > 0 && OtherTimeFormat != "")
                    {
                        // Formats 0 to 8 map to descriptions, and format "0" uses Days, e.g. Days
                        // "3" gives " Every 3 Days". Any other value gives no description and
                        // admin time PRN.
                        if (OtherTimeFormat == "0")
                        {
                            OtherTimeDescription = " Every " + dtRx.Rows[0]["Days"].ToString().Trim() + " Days";
                        }
                        else if (OtherTimeFormat == "1")
                        {
                            OtherTimeDescription = " Alternate Days";
                        }
                        else if (OtherTimeFormat == "2")
                        {
                            OtherTimeDescription = " Bi- Weekly";
                        }
                        else if (OtherTimeFormat == "3")
                        {
                            OtherTimeDescription = " Monthly";
                        }
                        else if (OtherTimeFormat == "4")
                        {
                            OtherTimeDescription = " Every 3 Days";
                        }
                        else if (OtherTimeFormat == "5")
                        {
                            OtherTimeDescription = " Weekly";
                        }
                        else if (OtherTimeFormat == "6")
                        {
                            OtherTimeDescription = " Monthly Titrating";
                        }
                        else if (OtherTimeFormat == "7")
                        {
                            OtherTimeDescription = " Weekly Titrating";
                        }
                        else if (OtherTimeFormat == "8")
                        {
                            OtherTimeDescription = " Sequential";
                        }
                        else
                        {
                            OtherTimeDescription = "";
                            myTime = "PRN";
                        }
                        if (OtherTimeDescription != "")
                        {
                            try
                            {
                                // OtherTimeStartDate replaces the start only when it parses.
                                objTQ1.StartDateTime = Convert.ToDateTime(dtRxOther.Rows[0]["OtherTimeStartDate"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRxOther.Rows[0]["OtherTimeStartDate"].ToString().Trim()).ToString("HHmmss");
                            }
                            catch
                            {
                            }
                            try
                            {
                                // E.g. OtherTimeInfo "9:00 PM" and format "5" give admin time
                                // "2100 PM" and description "2100 PM -  Weekly", because the
                                // format string joins the 24-hour time with the AM/PM marker.
                                DateTime t = Convert.ToDateTime("01/01/2000 " + dtRxOther.Rows[0]["OtherTimeInfo"].ToString());
                                OtherTimeDescription = t.ToString("HHmm tt") + " - " + OtherTimeDescription + "";
                                myTime = t.ToString("HHmm tt") + "";
                            }
                            catch
                            {
                                // If the time does not parse, PrnType is appended to the
                                // description instead of a time.
                                if (dtRx.Rows[0]["PrnType"].ToString().Trim() != "")
                                    OtherTimeDescription = OtherTimeDescription + " - " + dtRx.Rows[0]["PrnType"].ToString().Trim() + "";
                            }
                        }
                        // A stored OtherTimeQty replaces the default quantity of 1.
                        if (dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() != "")
                            objTQ1.Quantity = dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim();
                    }
                }
                else if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    // Plain PRN: the admin time is PRN, and the quantity comes from rx_rxother
                    // when one is stored.
                    myTime = "PRN";
                    if (dtRxOther.Rows.Count > 0 && dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim() != "")
                        objTQ1.Quantity = dtRxOther.Rows[0]["OtherTimeQty"].ToString().Trim();
                }
                else
                {
                    // Scheduled orders: this call rebuilds DtMARTime with one row per quantity and
                    // day-rule group, and the returned table is that same object. The per-group
                    // loop near the end reads those rows.
                    DataTable DtDispillTime2 = GetDistinctTimeFormatQuickMar(dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim(), dtRx.Rows[0]["martexttiming"].ToString().Trim(), dtRx.Rows[0]["dispillqty"].ToString().Trim(), DtDispillTime);
                    string Timing = "";
                    string MarDaysList = "";
                    string MarQtyList = "";
                    foreach (DataRow row in DtMARTime.Rows)
                    {
                        try
                        {
                            // Trailing commas left by the grouping are removed from MarTime in
                            // place, so later segments get time lists such as "08:00 AM,08:00 PM".
                            // A row that throws, e.g. one with an empty MarTime, is skipped.
                            if (row["MarTime"].ToString().Substring(row["MarTime"].ToString().Length - 1) == ",")
                            {
                                row["MarTime"] = row["MarTime"].ToString().Remove(row["MarTime"].ToString().Length - 1);
                            }
                            if (row["MarTime"].ToString().Trim() != "")
                                Timing = Timing + row["MarTime"].ToString().Trim() + ",";

                            if (row["MarQty"].ToString().Trim() != "")
                                MarQtyList = MarQtyList + row["MarQty"].ToString().Trim() + ",";
                            if (row["MarDays"].ToString().Trim() != "")
                                MarDaysList = MarDaysList + row["MarDays"].ToString().Trim() + ",";
                        }
                        catch
                        {
                        }
                    }

                }
                // PRN and other-time orders send myTime with '#' removed. Scheduled orders send
                // the raw timings, which the per-group loop below overwrites.
                if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    objTQ1.AdminTimes = myTime.Replace("#", "");
                }
                else if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                {
                    objTQ1.AdminTimes = myTime.Replace("#", "");
                }
                else
                {
                    if (dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim() != "")
                    {
                        objTQ1.AdminTimes = dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim();
                    }
                }
                // The other-time description is appended to the sig text in upper case. For plain
                // PRN orders OtherTimeDescription stays empty, so only the sig is sent.
                if (dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() == "1")
                {
                    if (OtherTimeDescription.Trim() != "")
                        objTQ1.Instructions = dtRx.Rows[0]["Siginfo"].ToString().Trim() + " - " + OtherTimeDescription.ToUpper().Trim() + "";
                    else
                        objTQ1.Instructions = dtRx.Rows[0]["Siginfo"].ToString().Trim();
                }
                else if (dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() == "1")
                {
                    if (OtherTimeDescription.Trim() != "")
                        objTQ1.Instructions = dtRx.Rows[0]["Siginfo"].ToString().Trim() + " - " + OtherTimeDescription.ToUpper().Trim() + "";
                    else
                        objTQ1.Instructions = dtRx.Rows[0]["Siginfo"].ToString().Trim();
                }
                else
                    objTQ1.Instructions = dtRx.Rows[0]["Siginfo"].ToString().Trim();
            }

            // Priority and duration stay blank for this receiver. SigCode is the repeat pattern
            // unless a split slot or an empty SigCode leads to it being replaced.
            objTQ1.ServicePriority = BlankField;
            objTQ1.PriorityIntegerOfCriticality = BlankField;
            objTQ1.RepeatPattern = SigCode;
            objTQ1.ServiceDuration = BlankField;
            objTQ1.ServiceDurationUnits = BlankField;
            // DiscontinueDate must parse; an order control of "dc" uses the local current time
            // instead.
            objTQ1.EndDateTime = Convert.ToDateTime(dtRx.Rows[0]["DiscontinueDate"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtRx.Rows[0]["DiscontinueDate"].ToString().Trim()).ToString("HHmmss");
            if (OrderControl.ToLower() == "dc")
            {
                objTQ1.EndDateTime = System.DateTime.Now.ToString("yyyyMMdd") + System.DateTime.Now.ToString("HHmmss");
            }

            // Split rows: each filled slot sets its own quantity, repeat pattern and dates on
            // objTQ1 and renders it. The placeholders are then replaced with the slot's time, its
            // sig and a running sequence number. Slot dates must parse.
            if (dtSplit.Rows.Count > 0)
            {
                string strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                objTQ1.AdminTimes = "$AdminTimes$";
                objTQ1.Instructions = "$Instructions$";
                objTQ1.SequenceNumber = "$SequenceNumber$";
                string OutputValue = "";
                int j = 1;
                if (dtSplit.Rows[0]["Sig1"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig1Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty1"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode1"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate1"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate1"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    // E.g. Sig1 "TAKE 1" with Sig1Time "0800" gives a segment with admin time
                    // 0800, that sig as instructions and sequence 1.
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig1Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig1"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                if (dtSplit.Rows[0]["Sig2"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig2Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty2"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode2"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate2"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate2"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig2Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig2"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                if (dtSplit.Rows[0]["Sig3"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig3Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty3"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode3"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate3"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate3"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig3Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig3"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                if (dtSplit.Rows[0]["Sig4"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig4Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty4"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode4"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate4"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate4"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig4Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig4"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                if (dtSplit.Rows[0]["Sig5"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig5Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty5"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode5"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate5"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate5"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig5Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig5"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                if (dtSplit.Rows[0]["Sig6"].ToString().Trim() != "" && dtSplit.Rows[0]["Sig6Time"].ToString().Trim() != "")
                {
                    objTQ1.Quantity = dtSplit.Rows[0]["Qty6"].ToString().Trim();
                    objTQ1.RepeatPattern = dtSplit.Rows[0]["SigCode6"].ToString().Trim();
                    objTQ1.StartDateTime = Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["StartDate6"].ToString().Trim()).ToString("HHmmss");
                    objTQ1.EndDateTime = Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("yyyyMMdd") + Convert.ToDateTime(dtSplit.Rows[0]["EndDate6"].ToString().Trim()).ToString("HHmmss");
                    strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                    OutputValue += strVal2.Replace("$AdminTimes$", dtSplit.Rows[0]["Sig6Time"].ToString().Trim()).Replace("$Instructions$", dtSplit.Rows[0]["Sig6"].ToString().Trim()).Replace("$SequenceNumber$", j.ToString());
                    j++;
                }
                return OutputValue;
            }
            else
            {
                // Only scheduled orders (timings present, not PRN, not other-time) reach the group
                // loop. These are exactly the orders for which DtMARTime was rebuilt above.
                if (dtRx.Rows[0]["timings"].ToString().Replace("-", "").Trim() != "" && dtRx.Rows[0]["isprn"].ToString().Replace("-", "").Trim() != "1" && dtRx.Rows[0]["isOtherTime"].ToString().Replace("-", "").Trim() != "1")
                {
                    string OutputValue = "";
                    int j = 1;
                    // One segment per group: quantity MarQty, admin times MarTime, sequence 1, 2
                    // and so on. E.g. 08:00 AM and 08:00 PM, both quantity 1 with IntakeDay 0,
                    // give one segment with 08:00 AM,08:00 PM and, when SigCode is empty, repeat
                    // QD.
                    foreach (DataRow row in DtMARTime.Rows)
                    {
                        try
                        {
                            objTQ1.Quantity = row["MarQty"].ToString().Trim();
                            // A caller-supplied SigCode takes precedence over each group's day
                            // rule.
                            if (SigCode == "")
                                objTQ1.RepeatPattern = row["MarDays"].ToString().Trim();
                            objTQ1.SequenceNumber = j.ToString();
                            objTQ1.AdminTimes = row["MarTime"].ToString();
                            string strVal2 = objTQ1.GetSegment(objTQ1.GetType());
                            OutputValue += strVal2;
                            j++;
                        }
                        catch
                        {
                        }
                    }
                    return OutputValue;
                }
                else
                {
                    // PRN, other-time and timing-free orders: a single segment with the values set
                    // above.
                    string OutputValue2 = objTQ1.GetSegment(objTQ1.GetType());
                    return OutputValue2;
                }
            }
        }

        /// <summary>
        /// ADT^A01 with MSH, PID, PV1, DG1 and AL1. An empty eMarKey is looked up from the
        /// patient's nursing home. If it is still empty, or the pharmacy has no NCPDP, GenerateMSH
        /// throws.
        /// </summary>
        public string GenerateADT_A01(string PatientID, string PatientClass, string ControlID, string eMarKey)
        {
            string strVal = "";
            if (eMarKey == "")
            {
                eMarKey = GetEmarKey(PatientID);
            }
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            // Arguments are evaluated left to right, so GetEmarName throws for an empty or "0" id
            // before any segment is built.
            strVal = GenerateMSH("ADT^A01", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), eMarKey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass) +
                     GenerateDG1(PatientID) +
                     GenerateAL1(PatientID);
            // Every BlankField occurrence is removed first, then each <CR> marker becomes
            // Environment.NewLine between segments.
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// Same segments as GenerateADT_A01, but the receiving application is the caller's
        /// TransmitEMARName instead of the stored eMar name.
        /// </summary>
        public string GenerateADT_A01_Added(string PatientID, string PatientClass, string ControlID, string eMarKey, string TransmitEMARName)
        {
            string strVal = "";
            if (eMarKey == "")
            {
                eMarKey = GetEmarKey(PatientID);
            }
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            strVal = GenerateMSH("ADT^A01", GetNCPDP(), TransmitEMARName, eMarKey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass) +
                     GenerateDG1(PatientID) +
                     GenerateAL1(PatientID);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A02 with MSH, PID and PV1; the key is always looked up.
        /// </summary>
        public string GenerateADT_A02(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A02", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A03 with the same three segments as A02.
        /// </summary>
        public string GenerateADT_A03(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A03", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A08 with the same segments as A01; the key is always looked up.
        /// </summary>
        public string GenerateADT_A08(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A08", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                    GeneratePID(PatientID) +
                    GeneratePV1(PatientID, PatientClass) +
                    GenerateDG1(PatientID) +
                    GenerateAL1(PatientID);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A11 with message structure ADT_A11: MSH, PID, PV1 and DG1.
        /// </summary>
        public string GenerateADT_A11(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A11^ADT_A11", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass) +
                     GenerateDG1(PatientID);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A13 puts an EVN with event A13 after MSH, then PID, PV1 and DG1.
        /// </summary>
        public string GenerateADT_A13(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A13^ADT_A13", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                     GenerateEVN("A13") +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass) + GenerateDG1(PatientID);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A21 with MSH, PID and PV1.
        /// </summary>
        public string GenerateADT_A21(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A21^ADT_A21", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// ADT^A22 with MSH, an EVN with event A22, PID and PV1.
        /// </summary>
        public string GenerateADT_A22(string PatientID, string PatientClass, string ControlID)
        {
            string strVal = "";
            string emarkey = GetEmarKey(PatientID);
            strVal = GenerateMSH("ADT^A22^ADT_A22", GetNCPDP(), GetEmarName(PatientID, "rx_patient"), emarkey, ControlID) +
                      GenerateEVN("A22") +
                     GeneratePID(PatientID) +
                     GeneratePV1(PatientID, PatientClass);
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }
        /// <summary>
        /// Returns the refemarID of the patient's nursing home. The current NursingID is tried
        /// first. Only when no nursing-home row matches does a patient-history row with a non-zero
        /// emarid supply the home. A null, empty or "0" value returns "", which makes GenerateMSH
        /// throw.
        /// </summary>
        private string GetEmarKey(string PatientID)
        {
            DataTable dt = gen.ReturnDataTable("select refemarID from rx_nursinghome where recordID in (select p.NursingID from rx_patient p where p.recordid=" + SqlNumber(PatientID) + " )");
            if (dt.Rows.Count > 0)
            {
                // A matching home whose refemarID is 0 returns "" without trying the history.
                if (dt.Rows[0][0] == null || dt.Rows[0][0].ToString() == "" || dt.Rows[0][0].ToString() == "0")
                {
                    return "";
                }
                else
                    return Convert.ToString(dt.Rows[0][0]);
            }
            else
            {
                dt = gen.ReturnDataTable("select refemarID from rx_nursinghome where recordID in (select top 1 NursingID from RX_Patient_History where RecordID=" + SqlNumber(PatientID) + " and ISNULL(emarid,0)!=0 order by RecordID desc )");
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0] == null || dt.Rows[0][0].ToString() == "" || dt.Rows[0][0].ToString() == "0")
                    {
                        return "";
                    }
                    else
                        return Convert.ToString(dt.Rows[0][0]);
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// The NCPDP of the first pharmacy row, used as sending facility; an empty table gives "",
        /// which GenerateMSH rejects.
        /// </summary>
        private string GetNCPDP()
        {
            DataTable dt = gen.ReturnDataTable("select top 1 NCPDP from rx_pharmacy");
            if (dt.Rows.Count > 0)
            {
                return Convert.ToString(dt.Rows[0][0]);
            }
            else
                return "";
        }
        /// <summary>
        /// Returns the TransmitName of the eMar linked to a record, and throws for an empty or "0"
        /// id. When nothing is found it falls back to the literal name that GenerateRDE and
        /// GenerateTQ route to GenerateTQ_QuickMar.
        /// </summary>
        private string GetEmarName(string ID, string tablebame)
        {
            if (ID == "" || ID == "0")
            {
                throw new Exception("invalid patientid");
            }
            // For rx_process or rx_history, as GenerateRDE passes them, that table's row for the
            // id with a non-zero emarid names the eMar directly. tablebame is placed into the
            // query text as given.
            if (tablebame.ToLower().Trim() != "rx_patient")
            {
                DataTable dt = gen.ReturnDataTable("select top 1 TransmitName from rx_Emar where recordID =(select top 1 isnull(emarid,0) from " + tablebame + "  where isnull(emarid,0)!=0 and recordid=" + SqlNumber(ID) + " order by  recordid desc );");
                if (dt.Rows.Count > 0)
                {
                    return Convert.ToString(dt.Rows[0][0]);
                }
                else
                {
                    return "QUICKMAR";
                }
            }
            else
            {
                // For rx_patient, the eMar comes from the patient's nursing home, then from a
                // history row with a non-zero emarid.
                DataTable dt = gen.ReturnDataTable("select top 1 TransmitName from rx_Emar where recordID =(select emarid from rx_nursinghome where recordid in (select nursingid from rx_patient  where recordid='" + SqlText(ID) + "'))");
                if (dt.Rows.Count > 0)
                {
                    return Convert.ToString(dt.Rows[0][0]);
                }
                else
                {
                    dt = gen.ReturnDataTable("select top 1 TransmitName from rx_Emar where recordID =(select emarid from rx_nursinghome where recordid in (select top 1 NursingID from RX_Patient_History where RecordID=" + SqlNumber(ID) + " and ISNULL(emarid,0)!=0 order by RecordID desc))");
                    if (dt.Rows.Count > 0)
                    {
                        return Convert.ToString(dt.Rows[0][0]);
                    }
                    else
                        return "QUICKMAR";
                }
            }
        }
        /// <summary>
        /// Builds an RDE order message for one prescription. It reads the prescription, its
        /// other-time, split-sig and timing rows, and the pharmacy, then picks the segment list by
        /// eMar name. The prescription comes from rx_process, or from the latest rx_history row
        /// when OrderControl is "rx_history". Throws when no prescription row is found.
        /// </summary>
        public string GenerateRDE(string RxID, string MachineID, string RPH, string PatientClass, string OrderControl, string Route, string RxComponentType, string ControlID, string SigCode)
        {
            DataTable dt = new DataTable();
            // A null SigCode becomes "" so later checks such as SigCode == "" in
            // GenerateTQ_QuickMar behave.
            SigCode = SigCode == null ? "" : SigCode.Trim();
            string strOrderControl = OrderControl;
            if (RxID.Trim() == "") RxID = "0";
            string qry = "select  * from rx_process left join rx_drug on rx_drug.recordid=rx_process.drugid where rx_process.recordid =" + SqlNumber(RxID) + "";
            string eMarKey = "";
            string temp = OrderControl.ToLower();
            // OrderControl "rx_history" in any case means a discontinued order read from history:
            // the row with the highest transid is used and DC is sent. E.g. input rx_history with
            // a history row sends ORC DC and a TQ1 end time of now.
            if (OrderControl.ToLower() == "rx_history")
            {
                qry = "select top 1 * from rx_history left join rx_drug on rx_drug.recordid=rx_history.drugid where rx_history.recordid =" + SqlNumber(RxID) + " order by rx_history.transid desc ";
                OrderControl = "DC";
                dt = gen.ReturnDataTable(qry);
                if (!(dt.Rows.Count > 0))
                {
                    // No history row: the query falls back to rx_process, and temp and
                    // strOrderControl become DC so the eMar name is looked up in rx_process.
                    temp = OrderControl;
                    strOrderControl = OrderControl;
                    qry = "select  * from rx_process left join rx_drug on rx_drug.recordid=rx_process.drugid where rx_process.recordid=" + SqlNumber(RxID) + "";

                }
            }
            DataTable dtRxOther = gen.ReturnDataTable("Select * from rx_rxother where rxid = " + SqlNumber(RxID));
            DataTable dtSplit = gen.ReturnDataTable("Select * from Rx_SplitSig where isnull(Active,0)=1 and RxID = " + SqlNumber(RxID));
            // Loads the prescription with the final query; the joined rx_drug columns come back in
            // the same row.
            dt = gen.ReturnDataTable(qry);
            // Timing rules for up to six dose slots, which GetDays and GetDaysQuickMar read by
            // slot index.
            DataTable dtDispillTime = gen.ReturnDataTable("select IntakexxDay1,IntakexxDay2,IntakexxDay3,IntakexxDay4,IntakexxDay5,IntakexxDay6, " +
                                        "IntakeDate1,IntakeDate2,IntakeDate3,IntakeDate4,IntakeDate5,IntakeDate6, " +
                                        "IntakeDay1,IntakeDay2,IntakeDay3,IntakeDay4,IntakeDay5,IntakeDay6," +
                                        "days1,days2,days3,days4,days5,days6 from dbo.Rx_DispillTiming where rxid  = " + SqlNumber(RxID));

            // temp still holds rx_history only when the first history read found a row; if this
            // second read then returns none, rx_process is read instead.
            if (dt.Rows.Count <= 0 && temp.ToLower() == "rx_history")
            {
                dt = gen.ReturnDataTable("Select top 1 * from rx_process left join rx_drug on rx_drug.recordid=rx_process.drugid where rx_process.recordId =" + SqlNumber(RxID) + ";");
            }
            // The eMar key comes from the prescription's patient, not from a caller argument.
            if (dt.Rows.Count > 0)
            {
                eMarKey = GetEmarKey(dt.Rows[0]["PatientID"].ToString());
            }
            if (!(dt.Rows.Count > 0))
            {
                throw new Exception("Invalid Patient for ADT A01 Message..!!");
            }

            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            // Pharmacy rows with the state code taken from rx_master; ORC, RXO and RXD each use
            // the first row.
            DataTable dtPh = gen.ReturnDataTable("select m.code as 'state',ph.Phone,ph.Name,ph.DEA,ph.npi from rx_pharmacy ph left join rx_master m on m.recordid=ph.state");
            string strVal = "";
            string PatientID = dt.Rows[0]["PatientID"].ToString().Trim();
            if (dtMaster == null) dtMaster = gen.ReturnDataTable("select * from rx_master");
            string MessageType = "RDE";
            // The eMar name is looked up by RxID in the table the prescription came from.
            string EMARName = GetEmarName(RxID, (strOrderControl.ToLower() == "rx_history" ? "rx_history" : "rx_process"));
            // The three names checked here get message type RDE^O11; any other name sends plain
            // RDE.
            if (EMARName.ToLower().Trim() == "QUICKMAR".ToLower().Trim())
            {
                MessageType = "RDE^O11";
            }
            if (EMARName.ToLower().Trim() == "Yardi".ToLower().Trim() || EMARName.ToLower().Trim() == "EHRX".ToLower().Trim())
            {
                MessageType = "RDE^O11";
            }
            // For this receiver, the brand name is appended to Siginfo in memory, so RXE and TQ1
            // carry e.g. "TAKE 1 ( Brand - X )". Lookup errors are ignored.
            if (EMARName.ToLower().Trim() == "QUICKMAR".ToLower().Trim())
            {
                try
                {
                    string DrugID = dt.Rows[0]["DrugID"].ToString().Trim();
                    string Strquri = "select BrandDrugName from rx_drug where RecordID='" + SqlText(DrugID.Trim()) + "'";
                    DataTable dtRxDrug = gen.ReturnDataTable(Strquri);
                    if (dtRxDrug.Rows.Count > 0)
                    {
                        if (dtRxDrug.Rows[0]["BrandDrugName"].ToString().Trim() != "")
                        {
                            string BrandName = dtRxDrug.Rows[0]["BrandDrugName"].ToString().ToUpper().Trim();
                            if (dt.Rows.Count > 0)
                            {
                                dt.Rows[0]["Siginfo"] = dt.Rows[0]["Siginfo"] + " ( Brand - " + BrandName + " )";
                                // AcceptChanges only resets row state in memory; nothing is
                                // written back to the database.
                                dt.AcceptChanges();
                            }
                        }
                    }
                }
                catch
                {
                }
                // This receiver's order is MSH, PID, PV1, ORC, RXE, the TQ1 lines, DG1 and ZQM.
                strVal = GenerateMSH(MessageType, GetNCPDP(), EMARName, eMarKey, ControlID) +
                            GeneratePID(PatientID) +
                            GeneratePV1(PatientID, PatientClass) +
                            GenerateORC(MachineID, RPH, OrderControl, dt, dtPh, dtDispillTime, dtRxOther, EMARName.ToLower().Trim()) +
                            GenerateRXE(dt, dtDispillTime, dtRxOther, EMARName.ToLower().Trim()) +
                            GenerateTQ(dtSplit, dt, dtDispillTime, SigCode, dtRxOther, OrderControl, EMARName.ToLower().Trim()) +
                            GenerateDG1(PatientID) +
                            GenerateZQM(dt);

                // Real line breaks in any field are removed before the <CR> markers become
                // newlines, so only segment boundaries end lines.
                strVal = strVal.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
            }
            else
            {
                // Other receivers get MSH, PID, PV1, ORC, RXE, RXR, NTE, RXD and the TQ1 lines. An
                // empty RXR result from a failed route lookup drops that segment.
                strVal = GenerateMSH(MessageType, GetNCPDP(), EMARName, eMarKey, ControlID) +
                            GeneratePID(PatientID) +
                            GeneratePV1(PatientID, PatientClass) +
                            GenerateORC(MachineID, RPH, OrderControl, dt, dtPh, dtDispillTime, dtRxOther, EMARName.ToLower().Trim()) +
                            GenerateRXE(dt, dtDispillTime, dtRxOther, EMARName.ToLower().Trim()) +
                            GenerateRXR(Route) +
                            GenerateNTE("1", "") +
                            GenerateRXD(dt, dtPh, RPH) +
                            GenerateTQ(dtSplit, dt, dtDispillTime, SigCode, dtRxOther, OrderControl, EMARName.ToLower().Trim());
            }
            strVal = strVal.Replace(BlankField, "").Replace("<CR>", Environment.NewLine);
            return strVal;
        }

        /// <summary>
        /// Builds the custom ZQM segment: internal order id, barcode without dashes, and a fixed N
        /// for record site and self-administration.
        /// </summary>
        public string GenerateZQM(DataTable dtRx)
        {
            objZQM.InternalOrderID = dtRx.Rows[0]["RecordID"].ToString().Trim();
            objZQM.OldPrescriptionNumber = BlankField;
            objZQM.BarCode = dtRx.Rows[0]["barcode"].ToString().Replace("-", "").Trim();
            objZQM.RecordSite = "N";
            objZQM.SelfAdmin = "N";
            objZQM.VitalsToRecord = "";
            string strVal = objZQM.GetSegment(objZQM.GetType());
            return strVal;
        }

        #region Functions
        /// <summary>
        /// Returns the trimmed value as a base-10 long, or "0" when it is null or not an integer;
        /// e.g. " 42 " gives 42 and "4a" gives 0. Every numeric id placed into SQL text here goes
        /// through it.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            if (value != null && long.TryParse(value.Trim(), out number))
                return number.ToString();
            return "0";
        }
        /// <summary>
        /// Doubles single quotes for values placed inside quoted SQL literals, e.g. a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Quantity for the time at index. A missing entry, or text ClsGeneral.IsNumeric rejects,
        /// gives "1". E.g. dispillqty "2,x" gives 2 for index 0, 1 for index 1 and 1 for index 5.
        /// </summary>
        private string GetQty(string[] arrQty, int index)
        {
            try
            {
                if (arrQty.Length > index)
                {
                    if (ClsGeneral.IsNumeric(arrQty[index]))
                    {
                        return arrQty[index];
                    }
                    else
                        return "1";
                }
                return "1";
            }
            catch { return "1"; }
        }
        /// <summary>
        /// Day rule for a 0-based dose slot, read from the first dispill-timing row's IntakeDayN,
        /// daysN and IntakexxDayN with N = index + 1. No timing row gives ""; an unknown IntakeDay
        /// gives D^1; an exception, such as a missing column for index 6 or more, gives "1".
        /// </summary>
        private string GetDays(DataTable dtDispillDays, int index)
        {
            try
            {
                if (dtDispillDays.Rows.Count > 0)
                {
                    string days = dtDispillDays.Rows[0]["days" + (index + 1)].ToString();
                    string lblday = dtDispillDays.Rows[0]["IntakeDay" + (index + 1)].ToString();
                    string IntakexxDay = dtDispillDays.Rows[0]["IntakexxDay" + (index + 1)].ToString();
                    // IntakeDay values 0 to 7 map to fixed repeats, except 2, which uses
                    // IntakexxDay: e.g. 5 gives D^5.
                    if (lblday.Trim() == "0")
                    {
                        return "D^1";
                    }
                    else if (lblday.Trim() == "1")
                    {
                        return "D^2";
                    }

                    else if (lblday.Trim() == "2")
                    {
                        return "D^" + IntakexxDay;
                    }
                    else if (lblday.Trim() == "3")
                    {
                        return "M^15";
                    }
                    else if (lblday.Trim() == "4")
                    {
                        return "M^15";
                    }

                    else if (lblday.Trim() == "5")
                    {
                        return "D^2";
                    }
                    else if (lblday.Trim() == "6")
                    {
                        return "D^3";
                    }
                    else if (lblday.Trim() == "7")
                    {
                        return "M^15";
                    }
                    else if (lblday.Trim() == "8")
                    {
                        // IntakeDay 8 lists weekdays: a daysN value of "1,3,5" gives W^MON,WED,FRI
                        // through getdayname.
                        string curDays = "";
                        string[] arrDay = days.Split(new char[] { ',' });
                        foreach (string day in arrDay)
                        {
                            curDays = curDays + getdayname(day) + ",";
                        }
                        if (curDays.Substring(curDays.Length - 1) == ",")
                        {
                            curDays = curDays.Substring(0, curDays.Length - 1);
                        }
                        return "W^" + curDays;
                    }
                    return "D^1";
                }
                return "";
            }
            catch { return "1"; }
        }
        /// <summary>
        /// Same slot lookup as GetDays in abbreviation style: 0 gives QD, 1 QOD, and 2 with
        /// IntakexxDay 5 gives Q5D. Value 8 with days "1,7" gives QW2,1 through getdaynameQuickMAR.
        /// Unknown values and a missing timing row give ""; an exception gives "1".
        /// </summary>
        private string GetDaysQuickMar(DataTable dtDispillDays, int index)
        {
            try
            {
                if (dtDispillDays.Rows.Count > 0)
                {
                    string days = dtDispillDays.Rows[0]["days" + (index + 1)].ToString();
                    string lblday = dtDispillDays.Rows[0]["IntakeDay" + (index + 1)].ToString();
                    string IntakexxDay = dtDispillDays.Rows[0]["IntakexxDay" + (index + 1)].ToString();
                    if (lblday.Trim() == "0")
                    {
                        return "QD";
                    }
                    else if (lblday.Trim() == "1")
                    {
                        return "QOD";
                    }
                    else if (lblday.Trim() == "2")
                    {
                        return "Q" + IntakexxDay + "D";
                    }
                    else if (lblday.Trim() == "3")
                    {
                        return "Q1M";
                    }
                    else if (lblday.Trim() == "4")
                    {
                        return "Q1M";
                    }
                    else if (lblday.Trim() == "5")
                    {
                        return "Q2D";
                    }
                    else if (lblday.Trim() == "6")
                    {
                        return "Q3D";
                    }
                    else if (lblday.Trim() == "7")
                    {
                        return "Q1M";
                    }
                    else if (lblday.Trim() == "8")
                    {
                        string curDays = "";
                        string[] arrDay = days.Split(new char[] { ',' });
                        foreach (string day in arrDay)
                        {
                            curDays = curDays + getdaynameQuickMAR(day) + ",";
                        }
                        if (curDays.Substring(curDays.Length - 1) == ",")
                        {
                            curDays = curDays.Substring(0, curDays.Length - 1);
                        }
                        return "QW" + curDays;
                    }
                    return "";
                }
                return "";
            }
            catch { return "1"; }
        }
        /// <summary>
        /// Maps "1" to "7" onto MON to SUN; anything else gives an empty string.
        /// </summary>
        private string getdayname(string strvalue)
        {
            if (strvalue.Trim() == "1")
            {
                return "MON";
            }
            else if (strvalue.Trim() == "2")
            {
                return "TUE";
            }
            else if (strvalue.Trim() == "3")
            {
                return "WED";
            }
            else if (strvalue.Trim() == "4")
            {
                return "THU";
            }
            else if (strvalue.Trim() == "5")
            {
                return "FRI";
            }
            else if (strvalue.Trim() == "6")
            {
                return "SAT";
            }
            else if (strvalue.Trim() == "7")
            {
                return "SUN";
            }
            else
                return "";
        }
        /// <summary>
        /// Maps "1" to "6" onto "2" to "7" and "7" onto "1", so day 1 (MON in getdayname) becomes 2
        /// and day 7 (SUN) becomes 1; anything else gives an empty string.
        /// </summary>
        private string getdaynameQuickMAR(string strvalue)
        {
            if (strvalue.Trim() == "1")
            {
                return "2";
            }
            else if (strvalue.Trim() == "2")
            {
                return "3";
            }
            else if (strvalue.Trim() == "3")
            {
                return "4";
            }
            else if (strvalue.Trim() == "4")
            {
                return "5";
            }
            else if (strvalue.Trim() == "5")
            {
                return "6";
            }
            else if (strvalue.Trim() == "6")
            {
                return "7";
            }
            else if (strvalue.Trim() == "7")
            {
                return "1";
            }
            else
                return "";
        }
        /// <summary>
        /// Groups the timings by days code and quantity. Each group is qty~times~days, with the
        /// times joined by commas and the groups joined by '#'. For example, 08:00 AM and 08:00 PM
        /// both qty 1 daily give "1~0800,2000~D^1". The entries come from the HL7
        /// formatter, so the times are HHmm. DtMARTime is rebuilt as a side effect.
        /// </summary>
        private string GetDistinctTimeFormat(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            try
            {

                bool IsFound = false;
                List<string> TimeStamps = GetMyTimeFormat(Timings, martexttiming, dispillqty, dtDispillDays);
                // The table is created once with three string columns and cleared on every call,
                // so each call sees only its own groups.
                if (DtMARTime == null)
                {
                    DtMARTime = new DataTable();
                    DtMARTime.Columns.Add("MarQty", typeof(string));
                    DtMARTime.Columns.Add("MarTime", typeof(string));
                    DtMARTime.Columns.Add("MarDays", typeof(string));
                }
                DtMARTime.Rows.Clear();
                foreach (string TimeStamp in TimeStamps)
                {
                    try
                    {
                        string[] arry = TimeStamp.Split(new char[] { '~' });
                        // Entries with fewer than three '~' parts are skipped.
                        if (arry.Length < 3)
                            continue;
                        // Groups by day rule and quantity: an entry joins the row with the same
                        // MarDays and MarQty, otherwise it starts a new row, so rows keep
                        // first-seen order.
                        DataRow[] dr = DtMARTime.Select("MarDays='" + arry[2].Trim() + "'");
                        if (dr.Length > 0)
                        {
                            IsFound = false;
                            foreach (DataRow row in dr)
                            {
                                if (row["MarQty"].ToString() == arry[0].Trim())
                                {
                                    IsFound = true;
                                    row["MarTime"] = row["MarTime"] + arry[1] + ",";
                                    break;
                                }
                            }
                            if (!IsFound)
                            {
                                DataRow rw = DtMARTime.NewRow();
                                rw["MarQty"] = arry[0].Trim();
                                rw["MarTime"] = arry[1].Trim() + ",";
                                rw["MarDays"] = arry[2].Trim();
                                DtMARTime.Rows.Add(rw);
                            }
                        }
                        else
                        {
                            DataRow rw = DtMARTime.NewRow();
                            rw["MarQty"] = arry[0].Trim();
                            rw["MarTime"] = arry[1].Trim() + ",";
                            rw["MarDays"] = arry[2].Trim();
                            DtMARTime.Rows.Add(rw);
                        }
                    }
                    catch { }
                }
                string strQut;
                strQut = "";
                foreach (System.Data.DataRow row in DtMARTime.Rows)
                {
                    // Each MarTime ends in a comma from the appends, which is removed in place
                    // before output.
                    if (row["MarTime"].ToString().Substring(row["MarTime"].ToString().Length - 1) == ",")
                    {
                        row["MarTime"] = row["MarTime"].ToString().Remove(row["MarTime"].ToString().Length - 1);
                    }
                    strQut = strQut + row["MarQty"] + "~" + row["MarTime"] + "~" + row["MarDays"] + "#";
                }
                // With no entries strQut is empty, so the Substring call throws and the catch
                // returns an empty string.
                if (strQut.ToString().Substring(strQut.ToString().Length - 1) == "#")
                {
                    strQut = strQut.ToString().Remove(strQut.Length - 1);
                }
                return strQut;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Same grouping, also built from the HL7 formatter (HHmm times). Only the times are
        /// returned, with groups joined by '~', for example "0800,2000~1200" for two groups.
        /// </summary>
        private string GetDistinctTimeFormatYardi(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            try
            {
                bool IsFound = false;
                List<string> TimeStamps = GetMyTimeFormat(Timings, martexttiming, dispillqty, dtDispillDays);
                if (DtMARTime == null)
                {
                    DtMARTime = new DataTable();
                    DtMARTime.Columns.Add("MarQty", typeof(string));
                    DtMARTime.Columns.Add("MarTime", typeof(string));
                    DtMARTime.Columns.Add("MarDays", typeof(string));
                }
                // Clearing the shared table means each split slot's call replaces the groups built
                // for the slot before it.
                DtMARTime.Rows.Clear();
                foreach (string TimeStamp in TimeStamps)
                {
                    try
                    {
                        string[] arry = TimeStamp.Split(new char[] { '~' });
                        if (arry.Length < 3)
                            continue;
                        DataRow[] dr = DtMARTime.Select("MarDays='" + arry[2].Trim() + "'");
                        if (dr.Length > 0)
                        {
                            IsFound = false;
                            foreach (DataRow row in dr)
                            {
                                if (row["MarQty"].ToString() == arry[0].Trim())
                                {
                                    IsFound = true;
                                    row["MarTime"] = row["MarTime"] + arry[1] + ",";
                                    break;
                                }
                            }
                            if (!IsFound)
                            {
                                DataRow rw = DtMARTime.NewRow();
                                rw["MarQty"] = arry[0].Trim();
                                rw["MarTime"] = arry[1].Trim() + ",";
                                rw["MarDays"] = arry[2].Trim();
                                DtMARTime.Rows.Add(rw);
                            }
                        }
                        else
                        {
                            DataRow rw = DtMARTime.NewRow();
                            rw["MarQty"] = arry[0].Trim();
                            rw["MarTime"] = arry[1].Trim() + ",";
                            rw["MarDays"] = arry[2].Trim();
                            DtMARTime.Rows.Add(rw);
                        }
                    }
                    catch { }
                }
                string strQut;
                strQut = "";
                foreach (System.Data.DataRow row in DtMARTime.Rows)
                {
                    if (row["MarTime"].ToString().Substring(row["MarTime"].ToString().Length - 1) == ",")
                    {
                        row["MarTime"] = row["MarTime"].ToString().Remove(row["MarTime"].ToString().Length - 1);
                    }
                    strQut = strQut + row["MarTime"] + "~";
                }
                // With no entries strQut is empty, so the Substring call throws and the catch
                // returns an empty string.
                if (strQut.ToString().Substring(strQut.ToString().Length - 1) == "~")
                {
                    strQut = strQut.ToString().Remove(strQut.Length - 1);
                }
                return strQut;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Turns a comma-separated time list into qty~time~days entries, one per non-empty time.
        /// The quantity comes from dispillqty and the day rule from GetDays at the same position.
        /// </summary>
        private List<string> GetMyTimeFormat(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            List<string> TimingsList = new List<string>();
            // Blank timings give an empty list.
            if (Timings.Trim() == "") return TimingsList;
            string[] arrTime = Timings.Split(new char[] { ',' });
            string[] arrQty = dispillqty.Split(new char[] { ',' });
            int count = 0;
            foreach (string time in arrTime)
            {
                try
                {
                    if (time.Trim() == "")
                    {
                        continue;
                    }
                    string tm = time;
                    // When martexttiming is "1", five fixed clock times become words, e.g. "6:00
                    // PM" becomes Evening, and other times stay as typed. Otherwise each time is
                    // converted to HHmm, e.g. "8:30 PM" becomes 2030.
                    if (martexttiming == "1")
                    {
                        if (time.ToLower().Trim() == "06:00 AM".ToLower().Trim() || time.ToLower().Trim() == "6:00 AM".ToLower().Trim())
                        {
                            tm = "Morning";
                        }
                        if (time.ToLower().Trim() == "11:00 AM".ToLower().Trim())
                        {
                            tm = "Noon";
                        }
                        if (time.ToLower().Trim() == "06:00 PM".ToLower().Trim() || time.ToLower().Trim() == "6:00 PM".ToLower().Trim())
                        {
                            tm = "Evening";
                        }
                        if (time.ToLower().Trim() == "10:00 PM".ToLower().Trim())
                        {
                            tm = "BedTime";
                        }
                        if (time.ToLower().Trim() == "02:00 AM".ToLower().Trim() || time.ToLower().Trim() == "2:00 AM".ToLower().Trim())
                        {
                            tm = "MidNight";
                        }
                    }
                    else
                    {
                        // A fixed date is prefixed so that only the time is parsed; an unparseable
                        // time throws and its entry is skipped.
                        tm = Convert.ToDateTime("01/01/2000 " + time).ToString("HHmm");
                    }
                    TimingsList.Add(GetQty(arrQty, count) + "~" + tm + "~" + GetDays(dtDispillDays, count));
                }
                catch
                {
                    continue;
                }
                finally
                {
                    // The index advances in finally, so blank or failed entries still use up a
                    // position and later times keep their own quantity and day rule: in "08:00
                    // AM,,08:00 PM" the last time reads index 2.
                    count++;
                }
            }
            return TimingsList;
        }
        /// <summary>
        /// Same grouping as GetDistinctTimeFormat over GetMyTimeFormatQuickMar entries, but it
        /// returns DtMARTime itself with the trailing commas still on MarTime; GenerateTQ_QuickMar
        /// removes them. Returns null when an error escapes the per-entry handling.
        /// </summary>
        private DataTable GetDistinctTimeFormatQuickMar(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            try
            {
                bool IsFound = false;
                List<string> TimeStamps = GetMyTimeFormatQuickMar(Timings, martexttiming, dispillqty, dtDispillDays);
                if (DtMARTime == null)
                {
                    DtMARTime = new DataTable();
                    DtMARTime.Columns.Add("MarQty", typeof(string));
                    DtMARTime.Columns.Add("MarTime", typeof(string));
                    DtMARTime.Columns.Add("MarDays", typeof(string));
                }
                DtMARTime.Rows.Clear();
                foreach (string TimeStamp in TimeStamps)
                {
                    try
                    {
                        string[] arry = TimeStamp.Split(new char[] { '~' });
                        if (arry.Length < 3)
                            continue;
                        DataRow[] dr = DtMARTime.Select("MarDays='" + arry[2].Trim() + "'");
                        if (dr.Length > 0)
                        {
                            IsFound = false;
                            foreach (DataRow row in dr)
                            {
                                if (row["MarQty"].ToString() == arry[0].Trim())
                                {
                                    IsFound = true;
                                    row["MarTime"] = row["MarTime"] + arry[1] + ",";
                                    break;
                                }
                            }
                            if (!IsFound)
                            {
                                DataRow rw = DtMARTime.NewRow();
                                rw["MarQty"] = arry[0].Trim();
                                rw["MarTime"] = arry[1].Trim() + ",";
                                rw["MarDays"] = arry[2].Trim();
                                DtMARTime.Rows.Add(rw);
                            }
                        }
                        else
                        {
                            DataRow rw = DtMARTime.NewRow();
                            rw["MarQty"] = arry[0].Trim();
                            rw["MarTime"] = arry[1].Trim() + ",";
                            rw["MarDays"] = arry[2].Trim();
                            DtMARTime.Rows.Add(rw);
                        }
                    }
                    catch { }
                }
                return DtMARTime;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Same as GetMyTimeFormat, but times are kept as typed with no HHmm conversion and day
        /// rules come from GetDaysQuickMar. E.g. "08:00 AM" with quantity 1 and IntakeDay1 0 gives
        /// 1~08:00 AM~QD.
        /// </summary>
        private List<string> GetMyTimeFormatQuickMar(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            List<string> TimingsList = new List<string>();
            if (Timings.Trim() == "") return TimingsList;
            string[] arrTime = Timings.Split(new char[] { ',' });
            string[] arrQty = dispillqty.Split(new char[] { ',' });
            int count = 0;
            foreach (string time in arrTime)
            {
                try
                {
                    if (time.Trim() == "")
                    {
                        continue;
                    }
                    string tm = time;
                    if (martexttiming == "1")
                    {
                        if (time.ToLower().Trim() == "06:00 AM".ToLower().Trim() || time.ToLower().Trim() == "6:00 AM".ToLower().Trim())
                        {
                            tm = "Morning";
                        }
                        if (time.ToLower().Trim() == "11:00 AM".ToLower().Trim())
                        {
                            tm = "Noon";
                        }
                        if (time.ToLower().Trim() == "06:00 PM".ToLower().Trim() || time.ToLower().Trim() == "6:00 PM".ToLower().Trim())
                        {
                            tm = "Evening";
                        }
                        if (time.ToLower().Trim() == "10:00 PM".ToLower().Trim())
                        {
                            tm = "BedTime";
                        }
                        if (time.ToLower().Trim() == "02:00 AM".ToLower().Trim() || time.ToLower().Trim() == "2:00 AM".ToLower().Trim())
                        {
                            tm = "MidNight";
                        }
                    }
                    else
                    {
                        tm = time;
                    }
                    TimingsList.Add(GetQty(arrQty, count) + "~" + tm + "~" + GetDaysQuickMar(dtDispillDays, count));
                }
                catch
                {
                    continue;
                }
                finally
                {
                    count++;
                }
            }
            return TimingsList;
        }
        /// <summary>
        /// Ungrouped form for ORC and RXE: each non-empty time becomes qty~time~days, joined by
        /// '#'. E.g. "08:00 AM,08:00 PM" with quantities "1,2", IntakeDay1 0 and IntakeDay2 1 gives
        /// 1~0800~D^1#2~2000~D^2. Without a dispill-timing row the day part is empty.
        /// </summary>
        private string GetTimeFormat(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            if (Timings.Trim() == "") return "";
            string returnString = "";
            string[] arrTime = Timings.Split(new char[] { ',' });
            string[] arrQty = dispillqty.Split(new char[] { ',' });
            int count = 0;
            foreach (string time in arrTime)
            {
                try
                {
                    if (time.Trim() == "")
                    {
                        continue;
                    }
                    string tm = time;
                    if (martexttiming == "1")
                    {
                        if (time.ToLower().Trim() == "06:00 AM".ToLower().Trim() || time.ToLower().Trim() == "6:00 AM".ToLower().Trim())
                        {
                            tm = "Morning";
                        }
                        if (time.ToLower().Trim() == "11:00 AM".ToLower().Trim())
                        {
                            tm = "Noon";
                        }
                        if (time.ToLower().Trim() == "06:00 PM".ToLower().Trim() || time.ToLower().Trim() == "6:00 PM".ToLower().Trim())
                        {
                            tm = "Evening";
                        }
                        if (time.ToLower().Trim() == "10:00 PM".ToLower().Trim())
                        {
                            tm = "BedTime";
                        }
                        if (time.ToLower().Trim() == "02:00 AM".ToLower().Trim() || time.ToLower().Trim() == "2:00 AM".ToLower().Trim())
                        {
                            tm = "MidNight";
                        }
                    }
                    else
                    {
                        tm = Convert.ToDateTime("01/01/2000 " + time).ToString("HHmm");
                    }
                    returnString = returnString + GetQty(arrQty, count) + "~" + tm + "~" + GetDays(dtDispillDays, count) + "#";
                }
                catch
                {
                    continue;
                }
                finally
                {
                    count++;
                }
            }
            // Removes the final '#'; when no time is valid the result is an empty string.
            return returnString.Length == 0 ? "" : returnString.Remove(returnString.Length - 1);
        }
        /// <summary>
        /// Looks up an rx_master row by record id in the given table and returns its TransmitCode
        /// trimmed. An id of "" or "0" returns "" without a lookup, and no row or any error, such
        /// as a non-numeric id in the filter, also returns "".
        /// </summary>
        public string GetMasterCodeValue(DataTable dtMaster, string RecordID)
        {
            try
            {
                if (RecordID == "" || RecordID == "0") return "";
                DataRow[] rows = dtMaster.Select("recordid=" + RecordID);
                if (rows.Length == 0) return "";

                return rows[0]["TransmitCode"] == null ? "" : rows[0]["TransmitCode"].ToString().Trim();
            }
            catch { return ""; }
        }
        /// <summary>
        /// Same lookup, returning the named column instead, e.g. SortColumn1 for units.
        /// </summary>
        public string GetMasterColumnValue(DataTable dtMaster, string colname, string RecordID)
        {
            try
            {
                if (RecordID == "" || RecordID == "0") return "";
                DataRow[] rows = dtMaster.Select("recordid=" + RecordID);
                if (rows.Length == 0) return "";
                return rows[0][colname] == null ? "" : rows[0][colname].ToString().Trim();
            }
            catch { return ""; }
        }
        /// <summary>
        /// Fixed map from unit record ids to unit names for the TQ1 units; every other id,
        /// including empty, gives EACH.
        /// </summary>
        public string GetUnitOfMeasureCode(string RecordID)
        {
            try
            {
                switch (RecordID)
                {
                    case "124": return "EACH";
                    case "125": return "GRAM";
                    case "126": return "MILILLITER";
                    case "1200": return "CAPSULE";
                    case "1201": return "TABLET";
                    default: return "EACH";
                }
            }
            catch { return ""; }
        }
        /// <summary>
        /// Creates an instance of a class in the GARLADOR.ZenreNor namespace from its simple name.
        /// An unknown name makes Type.GetType return null, and Activator.CreateInstance then throws
        /// ArgumentNullException.
        /// </summary>
        public object GetClassobjectByName(string ClassName)
        {
            Type objtype = Type.GetType("GARLADOR.ZenreNor." + ClassName);
            var val = Activator.CreateInstance(objtype);
            return val;
        }
        #endregion
    }

}
