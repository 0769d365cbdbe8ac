// Tests of 007 Brivotor: the X12 850 purchase order, its segment builders and XMLHelper.
using System.Data;
using System.Text.RegularExpressions;
using GARLADOR.Brivotor;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Tests the purchase-order generator of Process, its single-segment builders, General's
    /// tag-based field readers and the XMLHelper round trip. Each test runs against a new database
    /// seeded with one rx_master row and one pharmacy row, and Process is bound to that database.
    /// Settings builds the per-call table whose only row supplies the ISA and GS identifiers, the
    /// live flag, the N1 qualifier and the customer account.
    /// </summary>
    public class BrivotorTests
    {
        private readonly Process process;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own TestDatabase and
        /// Process. The pharmacy's State is 5, the RecordID of the NY row.
        /// </summary>
        public BrivotorTests()
        {
            TestDatabase db = new TestDatabase();
            db.Execute("insert into rx_master (RecordID, Code) values (@p0, @p1)", 5, "NY");
            db.Execute("insert into rx_pharmacy (Name, DEA, Address, City, State, Zip) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                "Main Street Pharmacy", "AB1234563", "1 Main St", "Albany", 5, "12207");
            process = new Process(db.ConnectionString);
        }

        private static DataTable Settings(string islive)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "SenderISAQualifier", "SenderISAID", "VendorISAQualifier", "VendorISAID", "islive", "N1Qualifier", "CustomerAccountNumber" })
                dt.Columns.Add(c);
            // islive is the only column that varies: the interchange theory expects "1" to give
            // ISA usage indicator P and "0" to give T.
            dt.Rows.Add("ZZ", "SENDER1", "01", "VENDOR1", islive, "BY", "ACC99");
            return dt;
        }

        [Theory]
        [InlineData("1", "P")]
        [InlineData("0", "T")]
        public void PurchaseOrderIsACompleteInterchangeOfTheOrderRows(string islive, string usage)
        {
            DataTable order = new DataTable();
            foreach (string c in new[] { "NDC", "UPC", "ItemNo", "OrdQty" })
                order.Columns.Add(c);
            // The first row has only an NDC and the second only a UPC, so the expected PO1 lines
            // use qualifier N4 with hyphens removed (12345-6789-01 becomes 12345678901) and UI
            // with the UPC as given; IT-100 likewise becomes IT100.
            order.Rows.Add("12345-6789-01", "", "IT-100", "2");
            order.Rows.Add("", "0123456789012", "IT200", "5");

            // The expected BEG holds ORDER1234, the first nine characters of this number. SE*7
            // counts ST, BEG, N1, both PO1, CTT and SE, and CTT*2 counts the two PO1 lines.
            string x12 = process.GeneratePurchaseOrderRequest(order, "ORDER1234567", Settings(islive));

            // Escaping happens before the substitutions, so the letter placeholders survive as
            // plain text. YYYYMMDD must be replaced before YYMMDD, because the shorter token also
            // occurs inside the longer one.
            string expected = Regex.Escape(
                "ISA*00*          *00*          *ZZ*SENDER1        *01*VENDOR1        *YYMMDD*HHMM*U*00401*000000058*1*" + usage + "*|~" +
                "GS*PO*SENDER1*VENDOR1*YYYYMMDD*HHMM*000000058*X*004010~" +
                "ST*850*0001~" +
                "BEG*00*NE*ORDER1234**YYYYMMDD*******~" +
                "N1*BY*Main Street Pharmacy*91*ACC99*~" +
                "PO1*1*2****VN*IT100*N4*12345678901~" +
                "PO1*2*5****VN*IT200*UI*0123456789012~" +
                "CTT*2*****~" +
                "SE*7*0001~" +
                "GE*1*000000058~" +
                "IEA*1*000000058~")
                .Replace("YYYYMMDD", @"\d{8}").Replace("YYMMDD", @"\d{6}").Replace("HHMM", @"\d{4}");
            // One control number, new for each interchange, stands in ISA, GS, GE and IEA.
            int first = expected.IndexOf("000000058");
            // The first occurrence becomes a named nine-digit group and the later ones become
            // backreferences. All four places must then carry the same number without fixing its
            // value.
            expected = expected.Substring(0, first) + @"(?<control>\d{9})" + expected.Substring(first + 9).Replace("000000058", @"\k<control>");
            Assert.Matches("^" + expected + "$", x12);
            string again = process.GeneratePurchaseOrderRequest(order, "ORDER1234567", Settings(islive));
            Assert.Matches("^" + expected + "$", again);
            // The second call must fit the same pattern but must not reuse the first call's
            // number. The captured value is wrapped in asterisks so that it is matched as a whole
            // element.
            Assert.DoesNotContain("*" + Regex.Match(x12, "^" + expected).Groups["control"].Value + "*", again);
        }

        [Fact]
        public void PurchaseOrderWithoutASettingsRowIsEmpty()
        {
            // With an empty settings table the generator returns an empty string instead of
            // throwing, even for an order table with no columns.
            Assert.Equal("", process.GeneratePurchaseOrderRequest(new DataTable(), "1", new DataTable()));
        }

        [Fact]
        public void SegmentBuildersReturnTheirSegmentText()
        {
            Assert.Equal("ST*850*0001~", process.ST("0001"));
            // The builders write empty elements as the literal <BLANK>, but the full interchange
            // above has nothing between those asterisks, so the placeholder is removed when the
            // document is assembled.
            Assert.Equal("BEG*00*NE*PO1*<BLANK>*20240305*<BLANK>*<BLANK>*<BLANK>*<BLANK>*<BLANK>*<BLANK>*<BLANK>~", process.BEG("PO1", "20240305"));
            Assert.Equal("REF*IA*123*<BLANK>*<BLANK>~", process.REF("IA", "123"));
            Assert.Equal("ITD*01*3*0.000*15*16*1/15 NET 30~", process.ITD());
            Assert.Equal("DTM*002*20240305*<BLANK>*<BLANK>*<BLANK>*<BLANK>~", process.DTM("20240305"));
            // When the qualifier is empty, N1 uses BY.
            Assert.Equal("N1*BY*Main Street Pharmacy*91*ACC99*<BLANK>~", process.N1("", "Main Street Pharmacy", "91", "ACC99"));
            Assert.Equal("N3*1 Main St~", process.N3("1 Main St"));
            Assert.Equal("N4*Albany*NY*12207~", process.N4("Albany", "NY", "12207"));
            Assert.Equal("PO1*1*2*<BLANK>*<BLANK>*<BLANK>*VN*IT100*N4*12345678901~", process.PO1("1", "2", "VN", "IT100", "N4", "12345678901"));
            Assert.StartsWith("PID*F*<BLANK>*<BLANK>*<BLANK>*Amoxicillin*", process.PID("Amoxicillin"));
            Assert.StartsWith("PO4*1*100*EA*<BLANK>", process.PO4("1", "100", "EA"));
            Assert.Equal("CTT*2*<BLANK>*<BLANK>*<BLANK>*<BLANK>*<BLANK>~", process.CTT("2"));
            Assert.Equal("SE*7*0001~", process.SE("7", "0001"));
            Assert.Equal("GE*1*000000058~", process.GE("000000058"));
            Assert.Equal("IEA*1*000000058~", process.IEA("000000058"));
            Assert.StartsWith("CSH*Y*<BLANK>", process.CSH());
            // SI and CTP leave out the arguments passed as XX and write the fixed codes SP and L4,
            // or CHG and CSD.
            Assert.Equal("SI*SP*L4*NDC1~", process.SI("XX", "NDC1"));
            Assert.StartsWith("CTP*<BLANK>*CHG*9.99*<BLANK>*<BLANK>*CSD*2*", process.CTP("XX", "9.99", "XX", "2"));
        }

        [Fact]
        public void TaggedFieldsAreReadByTheirTags()
        {
            General general = new General();
            // The data is a run of two-character tags, each followed by its value. F6 comes first,
            // yet 100{ goes to INGREDIENTCOSTPAID and 250{ to PATIENTPAYAMOUNT.
            GARLADOR.ClaimProcess.ResponsePricing pricing = (GARLADOR.ClaimProcess.ResponsePricing)general.CreateClassByName("ResponsePricing", "F6100{F5250{");
            Assert.Equal(new[] { "250{", "100{" }, new[] { pricing.PATIENTPAYAMOUNT, pricing.INGREDIENTCOSTPAID });
            // The arguments after the data are the segment, field and group separators, in the
            // same order as SS, FS, GS in the claim tests. The value after the F4 tag itself
            // starts with F4, so only the leading tag is stripped.
            Assert.Equal("F4 FORM NEEDED", ((GARLADOR.ClaimProcess.ResponseMessage)general.CreateClassByName2("ResponseMessage", "*F4F4 FORM NEEDED", "~", "*", "^")).MESSAGE);
        }

        /// <summary>
        /// A public type with one text and one numeric property, so the round trip checks both
        /// kinds of value.
        /// </summary>
        public class Item
        {
            public string NDC { get; set; }
            public int Quantity { get; set; }
        }

        [Fact]
        public void XmlHelperRoundTripGivesAnEqualObject()
        {
            // Quantity must come back as the int 3 after being written into the XML document and
            // read out again.
            Item item = XMLHelper.XMLDomToObject<Item>(XMLHelper.ObjectToXMLDom(new Item { NDC = "12345678901", Quantity = 3 }));
            Assert.Equal("12345678901", item.NDC);
            Assert.Equal(3, item.Quantity);
        }
    }
}
