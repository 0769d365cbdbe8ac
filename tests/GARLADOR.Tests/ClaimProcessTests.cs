// Tests of 005 ClaimProcess: claim, reversal, secondary-payer, detail and eligibility requests, their transmission and replies.
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using GARLADOR.ClaimProcess;
using GARLADOR.ClaimProcess.Classes;
using GlobalData;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Drives the claim, reversal, secondary-payer, detail-record and eligibility builders of
    /// ClaimProcess, and their reply parsers and transmitters. The constructor seeds a new database
    /// with field rules, code tables, a patient, two insurers and plans, one Rx and the primary
    /// payer's earlier answers. Fixed-width requests are checked against strings assembled from
    /// Header, Provider, Beneficiary and Prescription, whose widths follow Rules. NCPDP-style text
    /// uses the STX, ETX, FS, GS and SS control characters. GlobalVariables is static, so the date,
    /// RSI folder and PATH set here stay in effect for the rest of the test process.
    /// </summary>
    public class ClaimProcessTests
    {
        /// <summary>
        /// Requests are wrapped in STX and ETX. In the NCPDP text SS opens a segment, FS opens each
        /// tagged field, and GS separates transaction groups.
        /// </summary>
        private const string STX = "\x02", ETX = "\x03", FS = "\x1c", GS = "\x1d", SS = "\x1e";

        /// <summary>
        /// The field rules of the fixed-width records (rx_claimrequestreport): name, length and format, in record order.
        /// </summary>
        private static readonly string[] Rules =
        {
            "MessageDestination:IIN 6 N,VERSIONNUMBER 2 N,TRANSACTIONCODE 2 N,ProviderSoftwareId 2 A/N,ProviderSoftwareVersion 2 A/N,ActiveDeviceId 8 A/N",
            "ProviderInfo:PharmacyIdCode 10 A/N,ProviderTransDate 6 D,TraceNumber 6 N",
            "BeneficiaryInfo:CarrierId 2 A/N,GroupNumorCode 10 A/N,ClientIdorCode 15 A/N,PatientCode 3 A/N,PatientDOB 8 D,CardHolderId 5 A/N,Relationship 1 N,PatientFirstName 12 A/N,PatientLastName 15 A/N,ProvincialHealthcareId 13 A/N,PatientGender 1 A",
            "BeneficiaryInformationUpdate:CarrierId 2 A/N,GroupNumorCode 10 A/N,ClientIdorCode 15 A/N,PatientCode 3 A/N,PatientDOB 8 D,CardHolderId 5 A/N,Relationship 1 N,PatientFirstName 12 A/N,PatientLastName 15 A/N,ProvincialHealthcareId 13 A/N,PatientGender 1 A,BeneficiaryAddressLine1 32 A/N,BeneficiaryAddressLine2 32 A/N,CityorMunicipality 30 A/N,ProvinceorStateCode 2 A/N,PostalZIPCode 10 A/N,CountryCode 3 A/N,AddressType 1 A/N",
            "PrescriptionAndProfessionalService:MedicalReasonReference 1 A/N,MedicalCondition 6 A/N,NewRefillCode 1 A,OriginalPrescriptionNumber 9 N,RefillRepeatAuthorization 2 N,CurrentRxNumber 9 N,DINGPPIN 8 N,SSC 3 A/N,Quantity 6 N,DaysSupply 3 N,PrescriberIdReference 2 N,PrescriberId 10 A/N,ProductSelection 1 A/N,UnlistedCompound 1 A/N,SpecialAuthNumOrCode 8 A/N,InterventionAndExceptionCode 4 A/N,DrugCost 6 N,CostUpcharge 5 N,ProfessionalFee 5 N,CompoundingCharge 5 N,CompoundingTime 2 N,SpecialServiceFee 5 N,PreviouslyPaid 6 N,PhamacistId 6 A/N,AdjudicaionDate 6 D",
            "RequestForDetailRecords:IssuerIdentificationNumber 6 N,VersionNumber 2 N,TransactionCode 2 N,ProviderSoftwareID 2 A/N,ProviderSoftwareVersion 2 A/N,ActiveDeviceID 8 A/N,PharmacyIDCode 10 A/N,ProviderTransactionDate 6 D,TraceNumber 6 N,CarrierID 2 A/N,GroupNumberOrCode 10 A/N,AdjudicationDate 6 D,BeginningofRecord 9 N,EndofRecord 9 N"
        };

        // The records that the sample Rx gives, field by field.
        private static string Header(string code) { return "610415" + "03" + code + "PX" + "01" + "        "; }
        /// <summary>
        /// PCN0001 is insurer 1's Processor_Control padded to ten characters, followed by a yyMMdd
        /// date and a six-digit trace, 22 characters in all. Header is also 22: BIN 6, version 2,
        /// code 2, software id 2, software version 2 and eight blank device characters.
        /// </summary>
        private static string Provider(string date, string trace) { return "PCN0001   " + date + trace; }
        /// <summary>
        /// The BeneficiaryInfo widths add up to 85 characters (2+10+15+3+8+5+1+12+15+13+1).
        /// Relationship 1 is the TransmitCode of rx_master row 3, the plan's Relation.
        /// </summary>
        private const string Beneficiary = "01" + "GRP100    " + "CARD12345      " + "001" + "19800115" + "JSMIT" + "1" + "John        " + "Smith          " + "123456789    " + "M";
        private static string Prescription(string adjudicationDate)
        {
            // The record is 120 characters. Cost 12.50, Markup 1.25 and Fee 9.99 appear as 001250,
            // 00125 and 00999; QtyFilled 30 appears as 000300 and Days 30 as 030. Rx group 100045
            // fills both prescription-number fields as 000100045, and 123456 is the pharmacy's
            // NCPDP.
            return " " + "      " + "N" + "000100045" + "01" + "000100045" + "02247618" + "   " + "000300" + "030" + "01" + "SL12345   " + "0" + " " + "        " + "    "
                + "001250" + "00125" + "00999" + "00000" + "00" + "00000" + "000000" + "123456" + adjudicationDate;
        }
        /// <summary>
        /// Transaction code 01 marks a new claim, and its adjudication date is all zeros.
        /// </summary>
        private static readonly string ClaimRequest = STX + Header("01") + Provider("240305", "000001") + Beneficiary + Prescription("000000") + ETX;

        /// <summary>
        /// Date 6, trace 6, code 2 and reference 9 put the status at index 23, followed by ten
        /// blanks, the money fields and the message text.
        /// </summary>
        private const string ClaimReply = "240305" + "000001" + "01" + "123456789" + "A" + "          "
            + "001250" + "00125" + "00000" + "00999" + "00000" + "00000" + "000500" + "000000" + "000000" + "001874" + "CLAIM PAID";

        /// <summary>
        /// Each test instance gets its own database; cs holds its connection string for the process
        /// classes.
        /// </summary>
        private readonly TestDatabase db = new TestDatabase();
        private readonly string cs;

        public ClaimProcessTests()
        {
            cs = db.ConnectionString;
            // Each Rules entry is a class name and a colon, then comma-separated "name length
            // format" triples. Names and formats must contain no spaces, because each field is
            // split on ' '.
            foreach (string rule in Rules)
                foreach (string field in rule.Split(':')[1].Split(','))
                {
                    string[] f = field.Split(' ');
                    // Each field becomes one row, with the name doubling as display name.
                    // Validation messages quote these names and lengths, for example
                    // ClientIdorCode and 15.
                    Insert("rx_claimrequestreport", "class, FieldName, FieldDisplayName, Length, Format", rule.Split(':')[0], f[0], f[0], int.Parse(f[1]), f[2]);
                }
            // Rows are RecordID, Code, TransmitCode and Type, and the rows below refer to them by
            // RecordID. Patient State 7 is sent as NY, DAW 4 as 0, PrescriberIDReference 6 as 01,
            // coverage type 20 as 01, qualifier 21 as 03 and CouponType 24 as 01. Rows 171 and 410
            // are the two OtherCoverageCode values the secondary-payer tests expect in rx_process.
            foreach (object[] row in new[]
            {
                new object[] { 1, "Male", "", "Gender" }, new object[] { 3, "Cardholder", "1", "Relation" }, new object[] { 4, "No product selection", "0", "DAW" },
                new object[] { 6, "State license", "01", "PrescriberIDReference" }, new object[] { 7, "New York", "NY", "State" },
                new object[] { 20, "Primary", "01", "OtherPayerCoverageType" }, new object[] { 21, "BIN", "03", "OtherPayerIDQualifier" },
                new object[] { 22, "Drug benefit", "07", "AmountPaidQualifier" }, new object[] { 23, "Copay", "05", "ResponsibilityQualifier" },
                new object[] { 24, "Coupon", "01", "CouponType" }, new object[] { 25, "5", "E", "Amount_Format" },
                new object[] { 171, "Other coverage billed, not covered", "03", "OtherCoverageCode" }, new object[] { 410, "Other coverage, payment collected", "02", "OtherCoverageCode" }
            })
                Insert("rx_master", "RecordID, Code, TransmitCode, Type", row);
            Insert("rx_pharmacy", "Name, NCPDP", "Main Street Pharmacy", "123456");
            // City and ZIP reappear padded in the eligibility request, and the SocialSecurityNo
            // fills ProvincialHealthcareId padded to 13.
            Insert("rx_patient", "FName, LName, DOB, Gender, SocialSecurityNo, Address, City, State, ZIP", "John", "Smith", "1980-01-15", 1, "123456789", "1 Main St", "Albany", 7, "12207");
            string insurance = "Plan_Bin, Software_Vendor_Id, Processor_Control, ODBPlan, VERSIONNUMBER, ProviderSoftwareVersion, CarrierId, GroupNo, MedicaidSubrogationInternalControlNo";
            Insert("rx_insurance", insurance, "610415", "PX", "PCN0001", 0, "03", "01", "01", "GRP1", null);
            // Insurer 2 has BIN 004336 and subrogation number ICN77, which the secondary claim
            // sends as N4ICN77 in its AM07 segment.
            Insert("rx_insurance", insurance, "004336", "PX", "PCN0002", 0, "03", "01", "02", "GRP2", "ICN77");
            string plan = "Plan_ID, Patientid, CarrierId, Cardholder_Name, GroupNo, CardID, PersonCode, Relation, CouponvalueAmount, CouponType, CouponNumber, MedicadId";
            Insert("rx_insuranceplan", plan, 1, 1, "01", "JSMIT", "GRP100", "CARD12345", "001", 3, null, null, null, null);
            // The plans share CarrierId 01 and 02 with insurers 1 and 2. Only plan 2 has a coupon
            // and a Medicaid id, which appear as MECPN1 and N5MCD5566 in the secondary claim.
            Insert("rx_insuranceplan", plan, 2, 1, "02", "JSMIT", "GRP200", "CARD67890", "001", 3, 5.25, 24, "CPN1", "MCD5566");
            Insert("rx_prescriber", "State_License, NPI, DEA_Number", "SL12345", "1234567890", "AB1234563");
            Insert("rx_drug", "NDC_ProductID", "02247618");
            // The Rx's AdjudicationDate appears as 240306 only in the reversal, and its Fill_date
            // gives the provider date 240305.
            Insert("rx_process", "RxGroupID, RxPrintID, rxsearchid, RxRefillID, PatientID, PrescriberId, DrugId, InsurancePlanId, Fill_date, QtyFilled, IsRefill, Days, DAW, PrescriberIDReference, Cost, Markup, Fee, SSfee, AdjudicationDate",
                "100045", "100045-01", "100045", "1", 1, 1, 1, 1, "2024-03-05 00:00:00", 30, 0, 30, 4, 6, 12.50, 1.25, 9.99, 0, "2024-03-06 00:00:00");
            // The primary payer's answer to this Rx: one accepted, one rejected.
            Insert("rx_claimtransmission", "CreatedDate", "2024-03-04 10:00:00");
            string cob = "RxID, ClaimTransmitID, OP_Coverage_Type, OP_ID_Qualifier, OP_Id, InternalControlNo, IsRejected, IsReversed";
            // Both answers belong to Rx 1 and transmission 1, whose CreatedDate is sent as
            // E820240304. Coverage type 20 and qualifier 21 are sent as 5C01 and 6C03.
            Insert("rx_cob", cob, 1, 1, 20, 21, "610415", "ICN1", 0, 0);
            Insert("rx_cob", cob, 1, 1, 20, 21, "610415", "ICN2", 1, 0);
            string detail = "COBID, AmtPaidQualifier, OPAmountPaid, OPResponsibilityAmtQuali, OPResponsibilityAmt, OPRejectCode";
            // The accepted answer's amounts 10.25 and 2.25 fill the paid and responsibility fields
            // of AM05. The rejected answer has no amounts, only reject code 70.
            Insert("rx_cobdetail", detail, 1, 22, 10.25, 23, 2.25, "");
            Insert("rx_cobdetail", detail, 2, null, null, null, null, "70");
            // The eligibility request's provider date 240307 follows this value.
            GlobalVariables.CurrentDate = new DateTime(2024, 3, 7);
        }

        private void Insert(string table, string columns, params object[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++) names[i] = "@p" + i;
            db.Execute("insert into " + table + " (" + columns + ") values (" + string.Join(", ", names) + ")", values);
        }

        private string EligibilityRequest()
        {
            EligibilityVerificationProcess process = new EligibilityVerificationProcess(cs);
            // The last two eligibility fields come from CountryCode and Addresstype, USA and H.
            process.insuranceid = "1";
            process.CountryCode = "USA";
            process.Addresstype = "H";
            return process.GenerateRequest();
        }

        private string DetailRequest()
        {
            // Trace 7 is written as 000007. An id with no matching row gives an empty string, as
            // the detail test shows for 9.
            return new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequestForDetailRecords("1", "", "240305", "7");
        }

        [Fact]
        public void ClaimRequestIsTheFramedFixedWidthRecordOfTheRx()
        {
            Assert.Equal(ClaimRequest, new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequest(new[] { "1" }, ""));
            db.Execute("update rx_process set SSfee = null");
            // After SSfee is set to null the request must be unchanged, so a null fee is written
            // as 00000, the same as zero.
            Assert.Equal(ClaimRequest, new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequest(new[] { "1" }, ""));
        }

        [Theory]
        [InlineData("update rx_insuranceplan set CardID = 'CARD1234567890AB' where RecordID = 1", " - ClientIdorCode length not allowed more than 15 characters.\r\n")]
        [InlineData("update rx_insurance set Plan_Bin = '61041X' where RecordID = 1", " - IIN should be Should be Numeric Value. datatype.\r\n")]
        public void ClaimRequestRefusesAFieldThatBreaksItsRule(string change, string message)
        {
            // One change breaks the ClientIdorCode length of 15 with a 16-character CardID. The
            // other breaks the numeric format of IIN with a letter in the BIN.
            db.Execute(change);
            Exception ex = Assert.Throws<Exception>(() => new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequest(new[] { "1" }, ""));
            // A broken rule throws an Exception whose message is the rule's complaint, its own
            // line break, then a second line with the refill notice.
            Assert.Equal(message + "\r\n Electronic Refill could not be send..!!", ex.Message);
        }

        [Fact]
        public void ClaimRequestWithoutABinIsAnError()
        {
            db.Execute("update rx_insurance set Plan_Bin = null");
            // Unlike a broken rule, a missing BIN is returned as text starting with $hlserror$ and
            // is not thrown.
            Assert.Equal("$hlserror$  TRANSACTIONHEADER BINNUMBER MISSING", new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequest(new[] { "1" }, ""));
        }

        [Theory]
        [InlineData(30, "R")]
        [InlineData(60, "Q")]
        public void RefillIsCodedRWhenItsQuantityIsTheParentsElseQ(int parentQuantity, string code)
        {
            Insert("rx_process", "QtyFilled", parentQuantity);
            // Row 2 holds only the parent's quantity, and Rx 1 becomes its refill. Quantity 30
            // equals the Rx's own 30 and gives R; 60 gives Q.
            db.Execute("update rx_process set IsRefill = 1, ParentRxID = 2 where RecordID = 1");
            string request = new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequest(new[] { "1" }, "");
            // The offset skips STX (1), the header (22), the provider (22) and the beneficiary
            // (85) records, then MedicalReasonReference and MedicalCondition (1 + 6), to reach
            // NewRefillCode.
            Assert.Equal(code, request.Substring(1 + 22 + 22 + 85 + 7, 1));
        }

        [Fact]
        public void ReversalRequestCarriesCode11TheTraceAndTheAdjudicationDate()
        {
            // The reversal differs from the claim only in code 11, the trace 42 padded to 000042
            // and the Rx's adjudication date 240306 in place of 000000.
            Assert.Equal(STX + Header("11") + Provider("240305", "000042") + Beneficiary + Prescription("240306") + ETX,
                new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequestForReverse(new[] { "1" }, "42"));
        }

        /// <summary>
        /// ClaimsOnly gives unframed NCPDP segments starting at AM04 with plan 2's card and group.
        /// HeaderOnly gives insurer 2's BIN and record text with the padding trimmed. An empty type
        /// gives the same framed claim as the primary request.
        /// </summary>
        [Theory]
        [InlineData("ClaimsOnly", SS + FS + "AM04" + FS + "C2CARD67890" + FS + "C1GRP200" + FS + "C3001" + FS + "C61" + FS + "N5MCD5566" + GS + SS + FS + "AM07" + FS + "N4ICN77" + SS + FS + "AM02" + FS + "EY05" + SS + FS + "AM03" + FS + "EZ01" + FS + "DB1234567890"
            + SS + FS + "AM05" + FS + "4C1" + FS + "5C01" + FS + "6C03" + FS + "7C610415" + FS + "E820240304" + FS + "A7ICN1" + FS + "HB1" + FS + "HC07" + FS + "DV102E" + FS + "NR1" + FS + "NP05" + FS + "NQ22E"
            + SS + FS + "AM09" + FS + "KE01" + FS + "MECPN1" + FS + "NE52E")]
        [InlineData("HeaderOnly", "0043360301PX01     " + "PCN0001240305" + "1" + "01GRP100CARD1234500119800115JSMIT1JohnSmith123456789M"
            + "N1000451100045022476183003001SL12345012501259990000123456000000")]
        [InlineData("", null)]
        public void SecondaryPayerClaimCarriesTheOtherPayersAnswer(string generateType, string expected)
        {
            DataTable master = new ClsGeneral(cs).ReturnDataTable("select * from rx_master");
            string request = new ClaimBillingProcess(BillingType.Billing, cs).CreateCOBRequest(cs, master, "1", "", "2", "", "", generateType, false);
            Assert.Equal(expected ?? ClaimRequest, request);
            // For each generate type, Rx 1's Other_cov_Code becomes 410, the OtherCoverageCode row
            // with TransmitCode 02.
            Assert.Equal(410L, new ClsGeneral(cs).ReturnDataTable("select Other_cov_Code from rx_process where RecordID = 1").Rows[0][0]);
        }

        [Fact]
        public void DirectSecondaryPayerClaimReportsTheRejection()
        {
            DataTable master = new ClsGeneral(cs).ReturnDataTable("select * from rx_master");
            // Passing true as the last argument sends the rejected answer ICN2 with 5E1 and 6E70
            // instead of paid amounts. Other_cov_Code becomes 171, whose TransmitCode is 03.
            string request = new ClaimBillingProcess(BillingType.Billing, cs).CreateCOBRequest(cs, master, "1", "", "2", "", "", "ClaimsOnly", true);
            Assert.Contains(SS + FS + "AM05" + FS + "4C1" + FS + "5C01" + FS + "6C03" + FS + "7C610415" + FS + "E820240304" + FS + "A7ICN2" + FS + "5E1" + FS + "6E70" + SS, request);
            Assert.Equal(171L, new ClsGeneral(cs).ReturnDataTable("select Other_cov_Code from rx_process where RecordID = 1").Rows[0][0]);
        }

        [Fact]
        public void DetailRecordsRequestIsTheInsurersRecordWithCode30()
        {
            // Carrier 01 and insurer 1's GroupNo GRP1 are padded to ten characters, and the begin
            // and end record numbers are nine zeros each.
            Assert.Equal(STX + "610415" + "03" + "30" + "PX" + "01" + "        " + "PCN0001   " + "240305" + "000007" + "01" + "GRP1      " + "240305" + "000000000" + "000000000" + ETX, DetailRequest());
            Assert.Equal("", new ClaimBillingProcess(BillingType.Billing, cs).GenerateRequestForDetailRecords("9", "", "240305", "7"));
        }

        [Fact]
        public void EligibilityRequestIsThePatientsRecordWithCode40()
        {
            // The eligibility request has no STX or ETX framing. After the 85-character
            // beneficiary record come the address padded to 32, an empty second line, the city
            // padded to 30, NY, the ZIP padded to 10, the country and the address type.
            Assert.Equal(Header("40") + Provider("240307", "000001") + Beneficiary
                + "1 Main St".PadRight(32) + new string(' ', 32) + "Albany".PadRight(30) + "NY" + "12207     " + "USA" + "H", EligibilityRequest());
        }

        [Fact]
        public void TransmissionSendsTheRequestThroughTheRelayAndReturnsItsReply()
        {
            string relay = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClaimsRelay");
            // Putting ClaimsRelay first on PATH makes it the first place searched for programs.
            // RSIDirectoryPath points at a new temporary folder where the request is expected as
            // Request.txt.
            Environment.SetEnvironmentVariable("PATH", relay + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            GlobalVariables.RSIDirectoryPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garlador-rsi-" + Guid.NewGuid().ToString("N"))).FullName;
            string request = EligibilityRequest();

            string reply = new EligibilityVerificationProcess(cs).TransmitRequest(request, "", "");

            Assert.Equal(request, File.ReadAllText(Path.Combine(GlobalVariables.RSIDirectoryPath, "Request.txt")));
            // The reply carries today's date, not CurrentDate, then the request's trace and code
            // 40, any nine-digit reference, status A and ten blanks.
            Assert.Matches("^" + DateTime.Today.ToString("yyMMdd") + "000001" + "40" + @"\d{9}" + "A" + "          $", reply);
            // Sending with an empty folder and mode gives a claim reply that IsResponseAccepted
            // accepts.
            Assert.True(new ClaimBillingProcess(BillingType.Billing, cs).IsResponseAccepted(new ClaimTransmit().TransmitRSIClaim(ClaimRequest, "", ""), "", "1", false, "1"));
        }

        [Fact]
        public void RelayHealthTransmissionReturnsTheLinksReplyAndEmptiesTheFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garlador-relay-" + Guid.NewGuid().ToString("N"))).FullName + Path.DirectorySeparatorChar;
            // A stale file sits in the folder before sending, and the folder must be empty
            // afterwards, that file included.
            File.WriteAllText(folder + "old.txt", "old reply");
            Process link = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClaimsRelay", "relaylink"), folder) { UseShellExecute = false });
            try
            {
                Assert.Matches("^" + DateTime.Today.ToString("yyMMdd") + "000001" + "40" + @"\d{9}" + "A" + "          $", new ClaimTransmit().TransmitRSIClaim(EligibilityRequest(), folder, "RelayHealth"));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                // The relaylink process is killed in finally, so it ends whether or not the
                // assertions pass.
                Process.GetProcessById(link.Id).Kill();
            }
        }

        [Fact]
        public void RelayHealthTransmissionWithoutAReplyGivesUpAfterAMinute()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garlador-relay-" + Guid.NewGuid().ToString("N"))).FullName + Path.DirectorySeparatorChar;
            string reply = null;
            // No relaylink process serves this folder, so no reply arrives. The call runs on a
            // background thread so that a hang cannot keep the test process alive.
            System.Threading.Thread send = new System.Threading.Thread(() => reply = new ClaimTransmit().TransmitRSIClaim(EligibilityRequest(), folder, "RelayHealth")) { IsBackground = true };
            send.Start();
            // The call must return within 90 seconds, and its result must start with Refresh RSI.
            Assert.True(send.Join(TimeSpan.FromSeconds(90)));
            Assert.StartsWith("Refresh RSI : ", reply);
        }

        [Fact]
        public void FixedWidthRepliesAreReadIntoTheirFields()
        {
            ClaimBillingProcess process = new ClaimBillingProcess(BillingType.Billing, cs);
            ResponseClaimElements claim = (ResponseClaimElements)Assert.Single(process.ExtactResponse(ClaimReply));
            // The reply's third money field, 00000, is not checked; PROFESSIONALFEE is the fourth,
            // 00999.
            Assert.Equal(new[] { "240305", "000001", "01", "123456789", "A", "001250", "00125", "00999", "000500", "001874", "CLAIM PAID" },
                new[] { claim.ADJUDICATIONDATE, claim.TRACENUMBER, claim.TRANSACTIONCODE, claim.REFERENCENUMBER, claim.RESPONSESTATUS, claim.DRUGCOST, claim.COSTUPCHARGE, claim.PROFESSIONALFEE, claim.COPAYTOCOLLECT, claim.PLANPAYS, claim.MESSAGEDATALINE1 });

            ArrayList eligibility = new EligibilityVerificationProcess(cs).ExtactResponse1("240307" + "000001" + "40" + "123456789" + "A");
            // WriteResponse writes each object as its class name, one NAME : value line per field,
            // and a closing dashed line.
            Assert.Equal("\r\n \r\nResponseEligibility : \r\n\r\nADJUDICATIONDATE : 240307\r\nTRACENUMBER : 000001\r\nTRANSACTIONCODE : 40\r\nREFERENCENUMBER : 123456789\r\nRESPONSESTATUS : A\r\n"
                + "--------------------------------------------\r\n", process.WriteResponse(eligibility));

            // A code 30 totals reply: after the 34-character reply head come fixed-width counts
            // and amounts, and only some of them are checked.
            ResponseOfDetailRecords totals = (ResponseOfDetailRecords)Assert.Single(process.ExtactResponseDetail("240310" + "000007" + "30" + "123456789" + "A" + "          "
                + "0003" + "00004500" + "001" + "00001250" + "000" + "00000000" + "00000004" + "240310" + "000150" + "000010" + "00004340" + "0000" + "0003" + "000100045" + "001250"));
            Assert.Equal(new[] { "30", "0003", "00004500", "001", "00001250", "240310", "00004340", "0003", "000100045", "001250" },
                new[] { totals.TransactionCode, totals.TotalClaimsApproved, totals.TotalPayablebyCarrier, totals.TotalReversals, totals.TotalValueofReversals, totals.DateofDeposit, totals.AmountofDeposit, totals.NumberofDetailRecords, totals.CurrentRxNumber, totals.AmountPayableReversed });

            string repeat = "000100045".PadRight(205, '9');
            ResponseOfDetailedRecordRecords detailed = (ResponseOfDetailedRecordRecords)Assert.Single(process.ExtactResponseForDetailedRecord("240310" + "000007" + "31" + "123456789" + "A" + "          " + "0001" + repeat));
            // A code 31 reply keeps everything after its four-digit record count as one Repeat
            // string, here 205 characters.
            Assert.Equal(new[] { "31", "0001", repeat }, new[] { detailed.TransactionCode, detailed.NumberOfDetailRecords, detailed.Repeat });

            DataTable master = new ClsGeneral(cs).ReturnDataTable("select * from rx_master");
            Assert.Equal("Cost $ 0.05", new General().FormatamountForRead("E", "Cost", master));
            // With this master table, E reads as $ 0.05 and 123E reads as $ 12.35.
            Assert.Equal("Cost $ 12.35", new General().FormatamountForRead("123E", "Cost", master));
        }

        [Fact]
        public void NcpdpRepliesAreReadIntoTheHeaderAndTheSegmentsNamedByTheirIds()
        {
            // The header's fields are asserted below. The provider id keeps its padding to 15
            // characters, and a GS follows the AM20 segment.
            string reply = STX + "D0B11A011234567890     20240305" + SS + FS + "AM20" + FS + "F4PLAN MESSAGE" + GS + SS + FS + "AM21" + FS + "ANA" + FS + "F3AUTH123"
                + SS + FS + "AM23" + FS + "F5250{" + FS + "F6100{" + ETX;
            General general = new General();
            // Both parsers must give the same four objects: the header, then one object per
            // segment, its class chosen by the segment's AM id.
            foreach (ArrayList parsed in new[] { general.ExtactResponse_old(reply), general.ExtactResponse2(reply) })
            {
                Assert.Equal(new[] { typeof(ResponseHeader), typeof(ResponseMessage), typeof(ResponseStatus), typeof(ResponsePricing) },
                    Array.ConvertAll(parsed.ToArray(), o => o.GetType()));
                ResponseHeader header = (ResponseHeader)parsed[0];
                Assert.Equal(new[] { "D0", "B1", "A", "1234567890     ", "20240305" }, new[] { header.VERSIONRELEASENUMBER, header.TRANSACTIONCODE, header.HEADERRESPONSESTATUS, header.SERVICEPROVIDERID, header.DATEOFSERVICE });
                Assert.Equal("100{", ((ResponsePricing)parsed[3]).INGREDIENTCOSTPAID);
                Assert.Equal("250{", ((ResponsePricing)parsed[3]).PATIENTPAYAMOUNT);
                Assert.Contains("ResponsePricing : \r\n\r\nSEGMENTIDENTIFICATION : 23\r\n", general.WriteResponse(parsed));
            }

            // Segments in another order than the segment id list, and fields in another order than the class's.
            ArrayList reordered = general.ExtactResponse2(STX + "D0B11A011234567890     20240305" + SS + FS + "AM21" + FS + "ANA" + FS + "F3AUTH123"
                + SS + FS + "AM23" + FS + "F6100{" + FS + "F5250{" + SS + FS + "AM20" + FS + "F4PLAN MESSAGE" + ETX);
            // Even with AM21 first, each segment lands at its class's index (status at 2, pricing
            // at 3), and each field is found by its tag.
            Assert.Equal("AUTH123", ((ResponseStatus)reordered[2]).AUTHORIZATIONNUMBER);
            Assert.Equal(new[] { "250{", "100{" }, new[] { ((ResponsePricing)reordered[3]).PATIENTPAYAMOUNT, ((ResponsePricing)reordered[3]).INGREDIENTCOSTPAID });
            Assert.Equal("F4 FORM NEEDED", ((ResponseMessage)general.CreateClassByName2("ResponseMessage", FS + "F4F4 FORM NEEDED", SS, FS, GS)).MESSAGE);
        }

        [Theory]
        [InlineData("A", true)]
        [InlineData("R", false)]
        public void ReplyIsAcceptedByItsStatus(string status, bool accepted)
        {
            ClaimBillingProcess process = new ClaimBillingProcess(BillingType.Billing, cs);
            // Only the status character at index 23 changes.
            string reply = ClaimReply.Substring(0, 23) + status + ClaimReply.Substring(24);
            Assert.Equal(accepted, process.IsResponseAccepted(reply, "", "1", false, "1"));
            // IsResponseAccepted parses the raw reply, while CheckResponseStatus takes the parsed
            // list, and both must agree.
            Assert.Equal(accepted, process.CheckResponseStatus(process.ExtactResponse(reply), "", "1", false, "1"));
        }

        [Fact]
        public void RequestsAreReadBackIntoTheirRecords()
        {
            ClaimBillingProcess process = new ClaimBillingProcess(BillingType.Billing, cs);
            // ExtactRequest cuts the framed claim at the Rules widths into four records whose
            // fields keep their padding.
            ArrayList claim = process.ExtactRequest(ClaimRequest);
            Assert.Equal(new[] { typeof(MessageDestination), typeof(ProviderInfo), typeof(BeneficiaryInfo), typeof(PrescriptionAndProfessionalService) }, Array.ConvertAll(claim.ToArray(), o => o.GetType()));
            Assert.Equal("John        ", ((BeneficiaryInfo)claim[2]).PatientFirstName);
            Assert.Equal("001250", ((PrescriptionAndProfessionalService)claim[3]).DrugCost);
            ArrayList unmapped = process.ExtactRequest(STX + Header("01") + Provider("240305", "000001") + Beneficiary + SS + FS + "AM17" + FS + "XX1" + SS + FS + "AM07" + FS + "D2123" + ETX);
            // When the prescription part is NCPDP segments, AM07 becomes a Claim object at index
            // 3, and AM17 yields no object before it.
            Assert.Equal("123", ((Claim)unmapped[3]).PRESCRIPTIONSERVICEREFERENCENUMBER);

            ArrayList eligibility = new EligibilityVerificationProcess(cs).ExtactRequest1(EligibilityRequest());
            Assert.Equal(new[] { typeof(MessageDestination), typeof(ProviderInfo), typeof(BeneficiaryInformationUpdate) }, Array.ConvertAll(eligibility.ToArray(), o => o.GetType()));
            Assert.Equal("Albany".PadRight(30), ((BeneficiaryInformationUpdate)eligibility[2]).CityorMunicipality);
            Assert.Equal("H", ((BeneficiaryInformationUpdate)eligibility[2]).AddressType);

            // The detail request is read back into a single record, with the trace 000007 and the
            // GroupNumberOrCode padding kept.
            RequestForDetailRecords detail = (RequestForDetailRecords)Assert.Single(process.ExtactRequestDetail(DetailRequest()));
            Assert.Equal(new[] { "30", "000007", "GRP1      ", "240305", "000000000" }, new[] { detail.TransactionCode, detail.TraceNumber, detail.GroupNumberOrCode, detail.AdjudicationDate, detail.EndofRecord });
        }

        [Fact]
        public void MultiRxReplyGivesEachRxTheClaimReply()
        {
            // Every id in the comma list gets its own entry, each an ArrayList holding the one
            // parsed claim reply.
            Hashtable perRx = new ClaimBillingProcess(BillingType.Billing, cs).GetSpecificRxArray("1,2", ClaimReply);
            Assert.Equal(2, perRx.Count);
            foreach (string rx in new[] { "1", "2" })
                Assert.Equal("123456789", ((ResponseClaimElements)Assert.Single((ArrayList)perRx[rx])).REFERENCENUMBER);
        }

        [Fact]
        public void FilledSegmentsGiveTheirNcpdpText()
        {
            // The separators are given as readable text so that segments compare literally: <1e>
            // opens a segment and <1c> each field.
            BillingClaim claim = new BillingClaim("<1c>", "<1d>", "<1e>");
            claim.Claim.PRESCRIPTIONSERVICEREFERENCENUMBER = "123";
            claim.Claim.QUANTITYDISPENSED = "30000";
            // #_V_S_# splits a field into repeated values, so 01#_V_S_#02 becomes the fields DK01
            // and DK02.
            claim.Claim.SUBMISSIONCLARIFICATIONCODE = "01#_V_S_#02";
            claim.Prescriber.PRESCRIBERIDQUALIFIER = "01";
            claim.Prescriber.PRESCRIBERID = "1234567890";
            claim.DURPPS._arrDURPPS = new[] { new DUR_PPS("<1c>", "<1d>", "<1e>") { DURPPSCODECOUNTER = "1", REASONFORSERVICECODE = "DD" }, new DUR_PPS("<1c>", "<1d>", "<1e>") { DURPPSCODECOUNTER = "2", REASONFORSERVICECODE = "ER" } };

            Assert.Equal("<1e><1c>AM07<1c>D2123<1c>E730000<1c>DK01<1c>DK02", claim.Claim.GetSegment(claim.Claim.GetType()));
            Assert.Equal("<1e><1c>AM03<1c>EZ01<1c>DB1234567890", claim.Prescriber.GetSegment(claim.Prescriber.GetType()));
            Assert.Equal("<1e><1c>AM02<1c>EY05", claim.Pharmacy.GetSegment(claim.Pharmacy.GetType()));
            // Only filled fields are written: Pharmacy still gives EY05, which this test never
            // sets, while the untouched Pricing gives nothing at all.
            Assert.Equal("", claim.Pricing.GetSegment(claim.Pricing.GetType()));
            // DURPPS is given the element type and writes one AM08 segment with each array entry's
            // fields in turn.
            Assert.Equal("<1e><1c>AM08<1c>7E1<1c>E4DD<1c>7E2<1c>E4ER", claim.DURPPS.GetSegment(typeof(DUR_PPS)));

            // A list with an empty entry before a filled one pairs each entry with the values at its own index.
            claim.Clinical.DIAGNOSISCODECOUNT = "1";
            claim.Clinical.DIAGNOSISCODEQUALIFIER = "#_V_S_#02";
            claim.Clinical.DIAGNOSISCODE = "A10#_V_S_#E11";
            // A10 at index 0 has an empty qualifier and is dropped, while E11 at index 1 goes with
            // 02.
            Assert.Equal("<1e><1c>AM13<1c>VE1<1c>WE02<1c>DOE11", claim.Clinical.GetSegment(typeof(Clinical)));
            claim.AdditionalDocInfo.QUESTIONNUMBERLETTERCOUNT = "1";
            claim.AdditionalDocInfo.QUESTIONNUMBERLETTER = "#_V_S_#B";
            claim.AdditionalDocInfo.QUESTIONALPHANUMERICRESPONSE = "NO#_V_S_#YES";
            // NO at index 0 has an empty question letter and is dropped, while YES goes with B.
            Assert.Equal("<1e><1c>AM14<1c>2Z1<1c>4BB<1c>4KYES", claim.AdditionalDocInfo.GetSegment(typeof(AdditionalDocInfo)));
        }
    }
}
