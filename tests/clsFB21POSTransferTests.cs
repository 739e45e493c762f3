/*
 * Runs clsFB21POSRest against a separate POS interface process and checks how POS master and sales
 * rows, read from temporary XML files, reach the back-office procedures. POSIFServer is a class
 * fixture shared by every test here: its constructor saves the current configuration object,
 * starts the process on a free loopback port, waits for one line of output and records the
 * address, and its Dispose kills the process. Touche builds the outlet table handed to
 * clsFB21POSRest, pointing each row at a POS file and by default at that address. After each test,
 * Dispose restores the saved configuration.
 */
using System;
using System.Data;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BackOfficeDb;
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>The POS interface replacement of stubs/, started on a free loopback port.</summary>
    public sealed class POSIFServer : IDisposable
    {
        // Under Mono the first SOAP proxy puts System.Web's configuration in place of the test
        // assembly's, which then has no BackOffice connection; the tests put it back after each run.
        public static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        public readonly object TestConfig;
        public readonly string Address;
        private readonly Process FobjProcess;

        public POSIFServer()
        {
            // Captured in the fixture constructor, before the class's first test runs, so the
            // value is the test assembly's own configuration.
            TestConfig = ConfigSystem.GetValue(null);
            int LiPort = FreePort();
            string LsExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "POSIFService.exe");
            // The service runs under mono with the port as its only argument, and its standard
            // output is redirected so the next line can read from it.
            FobjProcess = Process.Start(new ProcessStartInfo("mono", "\"" + LsExe + "\" " + LiPort) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the service writes one line, so no test starts before then; the text
            // itself is discarded.
            FobjProcess.StandardOutput.ReadLine();
            Address = "127.0.0.1:" + LiPort;
        }

        public static int FreePort()
        {
            // Port 0 makes the system pick an unused port, and the listener is stopped right after
            // reading it, leaving the number free for the service or, when used in a test row,
            // with nothing listening so connections to it fail.
            var LobjListener = new TcpListener(IPAddress.Loopback, 0);
            LobjListener.Start();
            int LiPort = ((IPEndPoint)LobjListener.LocalEndpoint).Port;
            LobjListener.Stop();
            return LiPort;
        }

        public void Dispose() { FobjProcess.Kill(); }
    }

    public class clsFB21POSTransferTests : DalTest, IClassFixture<POSIFServer>, IDisposable
    {
        private readonly POSIFServer FobjServer;
        private readonly string FsAddress;

        /// <summary>
        /// xUnit passes the same fixture instance to every test in the class.
        /// </summary>
        public clsFB21POSTransferTests(POSIFServer LobjServer) { FobjServer = LobjServer; FsAddress = LobjServer.Address; }

        /// <summary>
        /// Runs after each test, undoing any configuration swap a SOAP proxy made during it.
        /// </summary>
        public void Dispose() { POSIFServer.ConfigSystem.SetValue(null, FobjServer.TestConfig); }

        private static string PosFile(string LsRows)
        {
            // A unique temporary file per call keeps tests from sharing POS data, and the POS root
            // lets a DataSet read the rows back as POSMaster and POSSale tables.
            string LsPath = Path.Combine(Path.GetTempPath(), "pos-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(LsPath, "<POS>" + LsRows + "</POS>");
            return LsPath;
        }

        private static string Master(string LsItem) => "<POSMaster><index_id>1</index_id><item_code>" + LsItem + "</item_code></POSMaster>";

        private static string Sale(string LsOutlet, string LsDate, string LsTransferred, string LsItem) =>
            "<POSSale><outlet_id>" + LsOutlet + "</outlet_id><sale_date>" + LsDate + "</sale_date><transferred>" + LsTransferred
            + "</transferred><item_code>" + LsItem + "</item_code></POSSale>";

        /// <summary>The caller's Touche table: property, outlet, POS data file and, unless given, the replacement's address.</summary>
        private DataSet Touche(params string[][] LsRows)
        {
            var LdtTouche = new DataTable("Touche");
            foreach (string LsColumn in new[] { "PropertyId", "OutletId", "ConnString", "WebServiceIP" }) LdtTouche.Columns.Add(LsColumn);
            // A fourth value overrides the address; rows with three values use the shared
            // service's address.
            foreach (string[] LsRow in LsRows) LdtTouche.Rows.Add(LsRow[0], LsRow[1], LsRow[2], LsRow.Length > 3 ? LsRow[3] : FsAddress);
            var LdsServices = new DataSet();
            LdsServices.Tables.Add(LdtTouche);
            return LdsServices;
        }

        /// <summary>
        /// Filters the recorded calls by procedure name, keeping the order in which they were made.
        /// </summary>
        private static BackOfficeDbCall[] Sent(string LsSpName) => Calls.Where(c => c.SpName == LsSpName).ToArray();

        [Fact]
        public void GetPOSMaster_brings_each_outlets_master_into_the_back_office_once()
        {
            string LsFileA = PosFile(Master("ESP")), LsFileB = PosFile(Master("TEA"));
            // O4 reuses O1's file and is expected to send nothing, so each file's master goes over
            // once; O3 belongs to another property, and the empty status below shows its dead
            // address is never tried.
            DataSet LdsServices = Touche(new[] { Property, "O1", LsFileA }, new[] { Property, "O2", LsFileB },
                new[] { "P02", "O3", LsFileB, "127.0.0.1:" + POSIFServer.FreePort() }, new[] { Property, "O4", LsFileA });

            // The request supplies the user, corporate and header at positions 1, 2 and 4.
            new clsFB21POSRest(LogParam).GetPOSMaster(Con(), new[] { "", "user1", "CORP", "", "<header/>" }, LdsServices, ref StatusMsg);

            var LobjSent = Sent("backprocdb..fb23_transfer_SQLTCH_MASTER_TCH");
            Assert.Equal(new object[] { "O1", "O2" }, LobjSent.Select(c => c["@outlet_id"]));
            Assert.Contains("<item_code>ESP</item_code>", (string)LobjSent[0]["@xmldata"]);
            Assert.Contains("<item_code>TEA</item_code>", (string)LobjSent[1]["@xmldata"]);
            // The second call carries the header, corporate and user from the request, the
            // fixture's property, and the outlet's address as @outlet_ip.
            Assert.Equal(new object[] { "<header/>", "CORP", "user1", Property, FsAddress },
                new[] { "@xmlHeaderData", "@corporate", "@user_id", "@property_id", "@outlet_ip" }.Select(n => LobjSent[1][n]));
            Assert.Equal("", StatusMsg);
        }

        [Fact]
        public void GetPOSMaster_lists_the_outlets_it_cannot_reach_and_those_without_data()
        {
            // O1 has master data but an address with nothing listening; O2 is reachable, but its
            // file holds only sales.
            DataSet LdsServices = Touche(new[] { Property, "O1", PosFile(Master("ESP")), "127.0.0.1:" + POSIFServer.FreePort() },
                new[] { Property, "O2", PosFile(Sale("O2", "2026-12-01", "N", "ESP")) });

            new clsFB21POSRest(LogParam).GetPOSMaster(Con(), new[] { "", "user1", "CORP", "", "<header/>" }, LdsServices, ref StatusMsg);

            Assert.Empty(Sent("backprocdb..fb23_transfer_SQLTCH_MASTER_TCH"));
            // Outlets without data are listed after error3641 and unreachable ones after
            // error11162, each ending in <br/>, and no transfer is sent.
            Assert.Equal("error3641~for Outlet Id : <br/>O2<br/>error11162~O1<br/>", StatusMsg);
        }

        [Fact]
        public void A_failure_status_appends_the_second_output_only_when_the_procedure_has_one()
        {
            var LobjPOSRest = new clsFB21POSRest(LogParam);
            // Mode 9 has only @return_code, so the failure text has an empty part after the pipe.
            Answer(1, "@return_code", "error2001");
            LobjPOSRest.SaveXMLData(Con(), 9, new[] { "MICROS", "user1" }, ref StatusMsg);
            Assert.Equal("error2001|", StatusMsg);

            // Mode 1 has both outputs, so @status and @return_code are joined as error700|7.
            Answer(1, "@status", "error700", "@return_code", "7");
            LobjPOSRest.SaveXMLData(Con(), 1, new[] { "<d/>", "<lock/>", "<log/>" }, ref StatusMsg);
            Assert.Equal("error700|7", StatusMsg);

            // The master transfer reports through @status_msg alone, giving error900 with an empty
            // second part.
            Answer(1, "@status_msg", "error900");
            LobjPOSRest.GetPOSMaster(Con(), new[] { "", "user1", "CORP", "", "<header/>" }, Touche(new[] { Property, "O1", PosFile(Master("ESP")) }), ref StatusMsg);
            Assert.Equal("error900|", StatusMsg);
        }

        [Fact]
        public void GetSalesData_brings_an_outlets_sales_into_the_back_office_and_confirms_them()
        {
            // Only the first sale should be sent: LATE falls after the end date, OTHER belongs to
            // another outlet, and DONE is already marked Y.
            string LsFile = PosFile(Sale("O1", "2026-12-01", "N", "ESP") + Sale("O1", "2026-12-09", "N", "LATE")
                + Sale("O2", "2026-12-01", "N", "OTHER") + Sale("O1", "2026-12-02", "Y", "DONE"));
            // The first two entries are the date range the sales are filtered by, 2026-12-01 to
            // 2026-12-05.
            string[] LsXmlData = { "2026-12-01", "2026-12-05", "SQLTCH", "T", "CORP", "Y", "", "user1" };
            var LobjCon = Con();

            DataSet LdsResult = new clsFB21POSRest(LogParam).GetSalesData(LobjCon, LsXmlData, Touche(new[] { Property, "O1", LsFile }), ref StatusMsg);

            // The first recorded call carries a database user name that does not come from
            // LsXmlData.
            Assert.Equal("backprocdb..fb23_transfer_possale", Calls[0].SpName);
            Assert.Equal("dbuser", Calls[0]["@dbuserName"]);
            string LsSales = (string)Sent("backprocdb..fb23_transfer_SQLTCH_TCH").Single()["@xmldata"];
            Assert.Contains("ESP", LsSales);
            Assert.DoesNotContain("LATE", LsSales);
            Assert.DoesNotContain("OTHER", LsSales);
            Assert.DoesNotContain("DONE", LsSales);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("", StatusMsg);
            // Reading the file back shows that the sent sale was marked transferred in the POS
            // data itself.
            var LdsPOS = new DataSet();
            LdsPOS.ReadXml(LsFile);
            Assert.Equal("Y", LdsPOS.Tables["POSSale"].Select("item_code='ESP'")[0]["transferred"]);

            // Reset clears the recorded calls, and the second run finds the ESP sale already
            // marked Y, so O1 has no sales left and is reported as having no data.
            BackOfficeDbFactory.Reset();
            new clsFB21POSRest(LogParam).GetSalesData(LobjCon, LsXmlData, Touche(new[] { Property, "O1", LsFile }), ref StatusMsg);

            Assert.Empty(Sent("backprocdb..fb23_transfer_SQLTCH_TCH"));
            Assert.Equal("error3641~for Outlet Id : <br/>O1<br/>", StatusMsg);
        }
    }
}
