/*
 * Builds a version 4.1 revise report for one prescription and hands it to GenerateRequest for
 * output. It loads the prescription row, the master lookup table and the first pharmacy row, then
 * fills the shared TransactionHeader, InformationSource and PharmacyHeader. For each prescription
 * row it builds a PatientDetails holding patient, dispensing, compound-ingredient, AIR and
 * prescriber data. Each block adds to the shared TPSegmentCount and TTSegmentCount counters, which
 * are copied into the trailers and then reset to 2 and 5 before GenerateRequest runs. When no row
 * qualifies, a single placeholder "Zero Report" record is sent instead, and the counters are also
 * reset when any step throws.
 */
using System;
using System.Linq;
using GARLADOR.DAL;
using System.Data;
using GlobalData;

namespace GARLADOR.PMP
{
	public partial class PMBProcess
	{
		#region  "Functions PMBXML_44"


		/// <summary>
		/// Returns the result of GenerateRequest for version "4.1", passing DirectoryPath,
		/// FilePrefix (by reference) and IsSend straight through; all record data travels through
		/// instance fields, not parameters.
		/// </summary>
		public string GenerateReverseRequest_41CA(long RxId, ref string FilePrefix, string DirectoryPath ,bool IsSend)
		{
			try
			{
				TCNum = gen.GenerateUniqueStringId();
				// Takes the current time from the database server, so the creation date and time,
				// the control number and the placeholder fill date all follow the server clock
				// rather than the local machine.
				DateTime curdate = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);

				FDate = curdate;
				TDate = curdate;
				// The RxControlClass filter limits the row to classes 2 through 7; a prescription
				// outside those classes yields an empty table and sends the method down the
				// zero-report branch.
				DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
				DtMaster = gen.ReturnDataTable("Select * from RX_Master");
				Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
				// The control number is the pharmacy's DEA value, a space and the server time as
				// HHmmss; at 14:30:05 it ends in " 143005". It replaces the value set a few lines
				// above.
				TCNum = _General.GetDataField(Dtpharmacy, "DEA", 0) + " " + curdate.ToString("HHmmss");

				//if Rx list is not empty then report Rx
				if (DtRx.Rows.Count > 0)
				{
					TransactionHeader.VersionNo = "4.1";
					TransactionHeader.TransControlNo = TCNum;
					TransactionHeader.TransType = _General.AddStringToLeft(1.ToString(), 2, "0");
					TransactionHeader.ResponseID = "";
					TransactionHeader.CreationDate = curdate.ToString("yyyyMMdd");
					TransactionHeader.CreationTime = curdate.ToString("HHmmss");
					// Production or Test submission
					TransactionHeader.FileType = _General.ReadConfig("Environment");
					// Reserved: Only used for ASAPS
					TransactionHeader.RoutingNo = "";

					// Only this branch sets SegmentTerminator; the zero-report branch leaves
					// whatever value the field already holds.
					TransactionHeader.SegmentTerminator = "#_seg_term_#";
					// The source ID is the pharmacy phone with every dash removed, so "555-0100"
					// becomes "5550100".
					InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
					InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
					InformationSource.Message = "";
					PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
					PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
					PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
					PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
					PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
					PharmacyHeader.Address2 = "";
					PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
					// Resolves the pharmacy's stored State record ID to its TransmitCode through
					// RX_Master, defaulting to an empty string.
					PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
					PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
					PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
					// ContactName is filled from the State_License_DPS column of the pharmacy row.
					PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
					PharmacyHeader.ChainSiteID = "";

					// One slot per prescription row; each slot is filled at the end of its loop
					// pass.
					PatientDetail = new PatientDetails[DtRx.Rows.Count];
					string SR = "";

					for (int i1 = 0; i1 < DtRx.Rows.Count; i1++)
					{
						SR = "";
						// A new PatientDetails is made on every pass so the records do not share
						// objects; after the loop the PatDetails field refers to the last record
						// built.
						PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
						PatDetails.Patient.PatientIdentifier = "";
						// Maps the stored qualifier to a two-digit output code: "324" becomes
						// "02", a blank stays blank, and any unlisted value becomes "99".
						SR = _General.GetDataField(DtRx, "PatientIDQaulifier", i1).Trim().ToLower();
						switch (SR)
						{
							case "123":
								SR = "01";
								break;
							case "324":
								SR = "02";
								break;
							case "325":
								SR = "05";
								break;
							case "121":
								SR = "06";
								break;
							case "120":
								SR = "07";
								break;
							case "331":
								SR = "08";
								break;
							case "":
								SR = "";
								break;
							default:
								SR = "99";
								break;
						}
						PatDetails.Patient.IDQualifier = SR;
						PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i1);
						PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
						PatDetails.Patient.AdditionalPatientIDQualifier = "";
						PatDetails.Patient.AdditionalID = "";
						PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i1));
						PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i1));
						PatDetails.Patient.MiddleName = "";
						PatDetails.Patient.NamePrefix = "";
						PatDetails.Patient.NameSuffix = "";
						PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i1);
						PatDetails.Patient.AddressInformation2 = "";
						PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i1);
						PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i1), "TransmitCode", "");
						PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i1);
						PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i1).Replace("-", "");
						// Parses with _General.Culture; a value that cannot be parsed throws. A
						// year before 1900 is rejected on the next line, which aborts the whole
						// report through the catch below.
						PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i1), _General.Culture);
						if (PatDetails.Patient._DOB.Year < 1900)
							throw new Exception("Invalid Date of Birth..!!");
						PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
						// Gender goes through the master table's Code column and is compared after
						// ToUpper, so "male" gives "M"; the lookup runs a second time for
						// "FEMALE", and any other result, including a missing one, gives "U".
						if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i1), "Code", "").ToUpper() == "MALE")
						{
							PatDetails.Patient.GenderCode = "M";
						}
						else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i1), "Code", "").ToUpper() == "FEMALE")
						{
							PatDetails.Patient.GenderCode = "F";
						}
						else
							PatDetails.Patient.GenderCode = "U";
						PatDetails.Patient.SpeciesCode = "01";
						// Location codes "73" to "78" map in order to "01" to "06"; a blank stays
						// blank and anything else becomes "99".
						SR = _General.GetDataField(DtRx, "LocationCode", i1).Trim();
						switch (SR)
						{
							case "73":
								SR = "01";
								break;
							case "74":
								SR = "02";
								break;
							case "75":
								SR = "03";
								break;
							case "76":
								SR = "04";
								break;
							case "77":
								SR = "05";
								break;
							case "78":
								SR = "06";
								break;
							case "":
								SR = "";
								break;
							default:
								SR = "99";
								break;
						}
						PatDetails.Patient.PatientLocationCode = SR;
						PatDetails.Patient.Country = "";
						PatDetails.Patient.NameofAnimal = "";
						// ====> D: Body

						TPSegmentCount = TPSegmentCount + 1;
						TTSegmentCount = TTSegmentCount + 1;

						// Uses the integer value of ReportingStatus.Revise, passed to
						// AddStringToLeft with width 2 and pad character "0".
						PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Revise).ToString(), 2, "0");
						PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i1).Trim();
						PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i1).Trim();
						DateTime RxDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i1), _General.Culture);
						if (RxDate.Year < 1900)
							throw new Exception("Invalid Rx WrittenDate..!!");
						PatDetails.DispensingRecord.DateWritten = RxDate.ToString("yyyyMMdd");
						RxDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i1), _General.Culture);
						if (RxDate.Year < 1900)
							throw new Exception("Invalid Rx FillDate..!!");
						PatDetails.DispensingRecord.DateFilled = RxDate.ToString("yyyyMMdd");
						// Authorized refills are RxRefillID plus Refills, formatted with no
						// decimals: "2" and "3" give "5". A blank or non-numeric value in either
						// column makes Convert.ToDecimal throw.
						PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i1).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i1).Trim()));
						// RxRefillID must be an integer string here; "2" gives "2", while a value
						// like "2.0" throws.
						PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i1).Trim()).ToString();
						PatDetails.DispensingRecord.ProductIDQualifier = "01";
						// Dashes are removed from the NDC, so "12345-678-90" becomes "1234567890".
						PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i1).Replace("-", "");
						PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i1);
						PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i1).Trim();
						// Unlike the other mappings, an unknown unit gives an empty code rather
						// than "99".
						SR = _General.GetDataField(DtRx, "Unit_Of_Measure", i1).Trim();
						switch (SR)
						{
							case "124":
								SR = "01";
								break;
							case "126":
								SR = "02";
								break;
							case "125":
								SR = "03";
								break;
							default:
								SR = "";
								break;
						}
						PatDetails.DispensingRecord.DrugDosageUnitsCode = SR;
						SR = _General.GetDataField(DtRx, "Rx_Origin", i1).Trim();
						// Origin codes map out of order ("177" to "01", "178" to "02", "180" to
						// "04", "179" to "05"); there is no blank case, so a missing origin
						// becomes "99".
						switch (SR)
						{
							case "179":
								SR = "05";
								break;
							case "180":
								SR = "04";
								break;
							case "178":
								SR = "02";
								break;
							case "177":
								SR = "01";
								break;
							default:
								SR = "99";
								break;
						}
						PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = SR;
						// PendingStatus "2" gives "01"; every other value, including blank, gives
						// "02".
						if (_General.GetDataField(DtRx, "PendingStatus", i1) == "2")
						{
							PatDetails.DispensingRecord.PartialFillIndicator = "01";
						}
						else
						{
							PatDetails.DispensingRecord.PartialFillIndicator = "02";
						}
						long RecordId;
						// If the recordid cannot be parsed, RecordId stays 0 and that 0 goes into
						// the query below.
						long.TryParse(_General.GetDataField(DtRx, "recordid", i1).Trim(), out RecordId);
						// Finds the license of the user in the createdby column of the rx_process
						// row with this record ID.
						DataTable d1 = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + RecordId + "))");
						PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(d1, "state_license", 0);

						PatDetails.DispensingRecord.PharmacistNPI = "";


						String AutoGenerateClaimResponseField = "0";
						try
						{
							AutoGenerateClaimResponseField = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i1).Trim();
						}
						catch { }
						// With no plan (ID "0" or blank) the type is "01". Otherwise a Medicaid
						// plan name gives "02" and a Medicare name "03", both checked before the
						// IsWorkmen flag; IsWorkmen "1" gives "06", and all else "04".
						SR = _General.GetDataField(DtRx, "Plan_ID", i1).Trim();
						if (SR == "0" || SR == "")
						{
							PatDetails.DispensingRecord.PaymentType = "01";

						}
						else
						{
							SR = _General.GetDataField(DtRx, "Plan", i1).Trim();
							if (SR.ToLower().Trim() == "medicaid")
							{
								PatDetails.DispensingRecord.PaymentType = "02";
							}
							else if (SR.ToLower().Trim() == "medicare")
							{
								PatDetails.DispensingRecord.PaymentType = "03";
							}
							else if (_General.GetDataField(DtRx, "IsWorkmen", i1) == "1")
							{
								PatDetails.DispensingRecord.PaymentType = "06";
							}
							else
							{
								PatDetails.DispensingRecord.PaymentType = "04";
							}
						}
						// The sold date always copies the fill date.
						PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
						PatDetails.DispensingRecord.RxNormProductQualifier = "";
						PatDetails.DispensingRecord.RxNormCode = "";
						PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
						PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

						TPSegmentCount = TPSegmentCount + 1;
						TTSegmentCount = TTSegmentCount + 1;

						//----- For Compound-Drug-----
						if (_General.GetDataField(DtRx, "Compound_Drug", i1) == "1")
						{
							long DrugId;
							long.TryParse(_General.GetDataField(DtRx, "DrugId", i1).Trim(), out DrugId);
							DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + DrugId);//------ For Rx--Drugid
							// Ingredients come from the cost table joined to rx_drug, limited to
							// control classes 2 through 6 and sorted by quantity, largest first,
							// with a null quantity treated as 0.
							DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + DrugId + " order by convert(float, isnull(c.Quantity,0)) desc ");

							// A compound whose ingredients all fall outside those classes gets an
							// empty array here, whereas a non-compound row gets null.
							PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
							for (int i11 = 0; i11 < DtDrugCmpdCost.Rows.Count; i11++)
							{
								PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
								// Sequence numbers run from 1 in the quantity order of the query,
								// so the largest ingredient is number 1.
								PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (i11 + 1).ToString();
								PatDetails.CDIDetails.ProductIDQualifier = "01";
								// Read straight from the row; dashes are not removed from this
								// NDC.
								PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[i11]["NDC_productID"].ToString().Trim();
								PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[i11]["Quantity"].ToString().Trim();
								// Same unit mapping as the dispensing record: "124", "126" and
								// "125" give "01", "02" and "03", and anything else an empty code.
								SR = DtDrugCmpdCost.Rows[i11]["Unit_Of_Measure"].ToString().Trim();
								switch (SR)
								{
									case "124":
										SR = "01";
										break;
									case "126":
										SR = "02";
										break;
									case "125":
										SR = "03";
										break;
									default:
										SR = "";
										break;
								}
								PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = SR;
								PatDetails.ArrCDIDetails[i11] = PatDetails.CDIDetails;

								TPSegmentCount = TPSegmentCount + 1;
								TTSegmentCount = TTSegmentCount + 1;
							}
						}
						else
							PatDetails.ArrCDIDetails = null;
												
						// The additional information fields are all sent blank.
						PatDetails.AIR.StateIssuingRxSerialNo = "";
						PatDetails.AIR.StateIssuedRxSerialNo = "";
						PatDetails.AIR.IDIssuingJurisdiction = "";
						PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
						PatDetails.AIR.IDOfPersonDroppingOff = "";
						PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
						PatDetails.AIR.LastNameOfPersonDroppingOff = "";
						PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
						PatDetails.AIR.LastNameOfPharmacist = "";
						PatDetails.AIR.FirstNameOfPharmacist = "";
						PatDetails.AIR.PickingUpIdentifierQualifier = ""; 

						// Prescriber NPI, DEA and license come straight from the prescription row
						// without trimming.
						PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i1);
						PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i1);
						PatDetails.Prescriber.DEANumberSuffix = "";


						PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i1);
						PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i1));
						PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i1));
						PatDetails.Prescriber.MiddleName = "";
						PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i1).Replace("-", "");

						TPSegmentCount = TPSegmentCount + 1;
						TTSegmentCount = TTSegmentCount + 1;

						// ====> FEnd: Body
						PatientDetail[i1] = PatDetails;
					}

					// The trailer takes the count as it stands: with counters starting at 2 and 5,
					// one plain row gives 5 here and 8 for the transaction trailer.
					this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
					// Resetting to the base values lets the next report start counting from the
					// fixed header segments.
					TPSegmentCount = 2;

					// The trailer repeats the header's control number.
					this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
					//count of Transaction Trailer
					this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
					TTSegmentCount = 5;
					// Counters are already reset before this call, so GenerateRequest works only
					// from the trailer values set above.
					return GenerateRequest("4.1", DirectoryPath, ref FilePrefix,IsSend);
				}
				else
				{
					// Zero-report branch: the header and pharmacy fields match the branch above,
					// except SegmentTerminator, which is not set here.
					TransactionHeader.VersionNo = "4.1";
					TransactionHeader.TransControlNo = TCNum;
					TransactionHeader.TransType = _General.AddStringToLeft(1.ToString(), 2, "0");
					TransactionHeader.ResponseID = "";
					TransactionHeader.CreationDate = curdate.ToString("yyyyMMdd");
					TransactionHeader.CreationTime = curdate.ToString("HHmmss");
					// Production or Test submission
					TransactionHeader.FileType = _General.ReadConfig("Environment");
					// Reserved: Only used for ASAPS
					TransactionHeader.RoutingNo = "";

					InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
					InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
					InformationSource.Message = "";
					PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
					PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
					PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
					PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
					PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
					PharmacyHeader.Address2 = "";
					PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
					PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
					PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
					PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
					PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
					PharmacyHeader.ChainSiteID = "";

					// Exactly one placeholder record is sent.
					PatientDetail = new PatientDetails[1];

					PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
					PatDetails.Patient.PatientIdentifier = "";
					PatDetails.Patient.IDQualifier = "";
					PatDetails.Patient.PatientID = "";
					PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
					PatDetails.Patient.AdditionalPatientIDQualifier = "";
					PatDetails.Patient.AdditionalID = "";
					// The placeholder patient is named "Report", first name "Zero", and every
					// other patient field is blank.
					PatDetails.Patient.LastName = "Report";
					PatDetails.Patient.FirstName = "Zero";
					PatDetails.Patient.MiddleName = "";
					PatDetails.Patient.NamePrefix = "";
					PatDetails.Patient.NameSuffix = "";
					PatDetails.Patient.AddressInformation1 = "";
					PatDetails.Patient.AddressInformation2 = "";
					PatDetails.Patient.City = "";
					PatDetails.Patient.State = "";
					PatDetails.Patient.ZIP = "";
					PatDetails.Patient.Phone = "";
					PatDetails.Patient.GenderCode = "";
					PatDetails.Patient.SpeciesCode = "";
					PatDetails.Patient.PatientLocationCode = "";
					PatDetails.Patient.Country = "";
					PatDetails.Patient.NameofAnimal = "";
					// ====> DBody
					TPSegmentCount = TPSegmentCount + 1;
					TTSegmentCount = TTSegmentCount + 1;

					PatDetails.DispensingRecord.ReportingStatus = "";
					PatDetails.DispensingRecord.PrescriptionNumber = "";
					PatDetails.DispensingRecord._RXID = "";
					PatDetails.DispensingRecord.DateWritten = "";
					// The fill date is the server's current date, and the sold date below copies
					// it; every other dispensing field is blank.
					PatDetails.DispensingRecord.DateFilled = curdate.ToString("yyyyMMdd");
					PatDetails.DispensingRecord.RefillsAuthorized = "";
					PatDetails.DispensingRecord.RefillNumber = "";
					PatDetails.DispensingRecord.ProductIDQualifier = "";
					PatDetails.DispensingRecord.ProductID = "";

					PatDetails.DispensingRecord.QuantityDispensed = "";
					PatDetails.DispensingRecord.DaysSupply = "";
					PatDetails.DispensingRecord.DrugDosageUnitsCode = "";
					PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = "";
					PatDetails.DispensingRecord.PartialFillIndicator = "";

					PatDetails.DispensingRecord.PharmacistStateLicenseNumber = "";

					PatDetails.DispensingRecord.PharmacistNPI = "";

					PatDetails.DispensingRecord.PaymentType = "";

					PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
					PatDetails.DispensingRecord.RxNormProductQualifier = "";
					PatDetails.DispensingRecord.RxNormCode = "";
					PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
					PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

					TPSegmentCount = TPSegmentCount + 1;
					TTSegmentCount = TTSegmentCount + 1;

					PatDetails.ArrCDIDetails = new CDIDetails[0];
					PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
					// The placeholder ends with no compound ingredients (null).
					PatDetails.ArrCDIDetails = null;
					
					PatDetails.AIR.StateIssuingRxSerialNo = "";
					PatDetails.AIR.StateIssuedRxSerialNo = "";
					PatDetails.AIR.IDIssuingJurisdiction = "";
					PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
					PatDetails.AIR.IDOfPersonDroppingOff = "";
					PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
					PatDetails.AIR.LastNameOfPersonDroppingOff = "";
					PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
					PatDetails.AIR.LastNameOfPharmacist = "";
					PatDetails.AIR.FirstNameOfPharmacist = "";
					PatDetails.AIR.PickingUpIdentifierQualifier = "";

					// Every prescriber field is blank in the placeholder.
					PatDetails.Prescriber.NPI = "";
					PatDetails.Prescriber.DEANumber = "";
					PatDetails.Prescriber.DEANumberSuffix = "";
					PatDetails.Prescriber.PrescriberStateLicenseNo = "";
					PatDetails.Prescriber.LastName = "";
					PatDetails.Prescriber.FirstName = "";
					PatDetails.Prescriber.MiddleName = "";
					PatDetails.Prescriber.Phone = "";

					// ====> Fend

					PatientDetail[0] = PatDetails;

					// Same trailer and reset order as the branch above.
					this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
					TPSegmentCount = 2;

					this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
					//count of Transaction Trailer
					this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
					TTSegmentCount = 5;
					return GenerateRequest("4.1", DirectoryPath, ref FilePrefix,IsSend);
				}

			}
			catch (Exception ex)
			{
				// Resets both counters so that a failed record, such as one with an invalid birth
				// date, leaves no partial counts for the next call, then rethrows.
				TPSegmentCount = 2;
				TTSegmentCount = 5;
				throw ex;
			}
			finally
			{
			}
		}
		#endregion
	}
}
