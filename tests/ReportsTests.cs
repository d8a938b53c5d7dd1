/*
 * Checks report records, custom export definitions, and poll and terminal requests against the
 * shared database. It also renders a grid whose first data row is CoolGridViewFirstRow, to see the
 * column group that row writes. Each test starts from emptied report and request tables with sites
 * 61 and 62.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using PhoenixNextGen.CommonServices;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Reports, custom exports, poll and terminal requests (Reports, ImportExport, PollTrans) and the grid's first row.</summary>
    public class ReportsTests
    {
        public ReportsTests()
        {
            Db.Exec("DELETE FROM Reports; DELETE FROM CustomExports; DELETE FROM Site; DELETE FROM PollRequest; DELETE FROM TerminalCommands;" +
                    "DELETE FROM Event_Master; DELETE FROM PollData; DELETE FROM CardUpdateRequests; DELETE FROM SiteBackupRestoreRequests;" +
                    "DELETE FROM CardBackupRestoreRequests; DELETE FROM ATGPollRequests; INSERT INTO Site (SiteId, Name) VALUES (61, 'Port'), (62, 'Dock')");
        }

        [Fact]
        public void ReportAndCustomExportAreSavedAndReadBack()
        {
            Reports reports = new Reports();
            // A new report name returns 1; the same name again returns 0 and keeps the first file.
            Assert.Equal(1, reports.InsertReport("Fuel by card", "Cards", "FuelByCard.rpt", 1, "sysadmin", "S"));
            Assert.Equal(0, reports.InsertReport("Fuel by card", "Cards", "Other.rpt", 1, "sysadmin", ""));
            Assert.Equal("FuelByCard.rpt", reports.RptModule("Cards", "ReportName", "ASC", "1").Tables[0].Rows[0]["ReportFile"]);
            Assert.Equal(1, reports.GetReports("ReportName", "ASC").Tables[0].Rows.Count);

            ImportExport export = new ImportExport();
            // One method inserts, updates and deletes, chosen by its last argument; update and
            // delete take the saved ID.
            Assert.Equal("1", export.InsertCustomExportInformation("Daily", "<Columns><Column>SiteId</Column></Columns>", "CSV", "", "Insert"));
            DataTable saved = export.getCustomExportInfo();
            Assert.Equal("Daily", saved.Rows[0]["FileName"]);
            // The lookup by "daily" matches "Daily", so name matching here ignores case.
            Assert.Equal(1, export.getFileNameCount("daily").Rows[0][0]);
            string id = saved.Rows[0]["ID"].ToString();
            Assert.Equal("1", export.InsertCustomExportInformation("Daily", "<Columns><Column>Record</Column></Columns>", "TXT", id, "Update"));
            int total;
            Assert.Equal("TXT", export.getCustomExportData(0, 10, out total, "1", "ASC", "filename", "").Tables[0].Rows[0]["filetype"]);
            // Throws, and so fails the test, if the stored column list is not well-formed XML.
            new System.Xml.XmlDocument().LoadXml(export.getCustomExportInfo().Rows[0]["FieldColumn"].ToString());
            // Five columns are offered for the Transactions table.
            Assert.Equal(5, export.getColumnNameBind("Transactions").Rows.Count);
            Assert.Equal("1", export.InsertCustomExportInformation("", "<Columns/>", "", id, "Delete"));
            Assert.Equal(0, export.getCustomExportInfo().Rows.Count);
        }

        [Fact]
        public void PollAndTerminalRequestsAreTakenByTheServiceEngine()
        {
            PollTrans poll = new PollTrans();
            Assert.Equal(1, poll.SaveManualPollRequestForSite("0", "Polling", "sysadmin", "61"));
            // A second request for the same site while the first is still pending returns 0.
            Assert.Equal(0, poll.SaveManualPollRequestForSite("0", "Polling", "sysadmin", "61"));
            // Event 900 lists both sites in one comma-separated field.
            Db.Exec("INSERT INTO Event_Master (Poll_Id, Name, SiteId) VALUES (900, 'Both', '61,62')");
            // The returned request ID matches the one stored for site 62.
            int request = poll.SaveManualPollRequest("900", "Polling", "sysadmin");
            Assert.Equal(Db.Query("SELECT RequestId FROM PollRequest WHERE SiteId = 62").Rows[0][0], request);
            Assert.Equal(new[] { "Pending", "False" }, poll.GetFSCPollStatusFirSiteRequest("62"));

            poll.InsertTerminalCmd(new[] { "61", "SHOW VERSION", "TCPIP", "sysadmin" });
            poll.InsertTerminalInputCmd(new[] { "61", "SHOW TRANS", "TCPIP", "sysadmin" });
            // The first row the service engine takes carries the polling site and the first
            // terminal command. After this take, site 61's poll request reads InProgress.
            DataRow taken = Db.Query("SELECT * FROM stp_GetUpdatedRecordsForServiceEngine()").Rows[0];
            Assert.Equal("61", taken["vpollingsiteid"]);
            Assert.Equal("SHOW VERSION", taken["vsendcommand"]);
            Assert.Equal("InProgress", poll.CheckThePollStatus(new[] { new SqlParameter("@iRequestId", Convert.ToInt32(
                Db.Query("SELECT RequestId FROM PollRequest WHERE SiteId = 61").Rows[0][0])) }));
            // Input commands come from a separate per-site function, not from the general one.
            Assert.Equal("SHOW TRANS", Db.Query("SELECT * FROM stp_GetUpdatedInputRecordsForTerminalEngine('61')").Rows[0]["sendcommand"]);

            poll.pushData("61", "900");
            // After pushData, tracking event 900 finds one row.
            Assert.Equal(1, poll.TrackPoll(new[] { new SqlParameter("@vPollId", "900") }).Tables[0].Rows.Count);
        }

        /// <summary>
        /// Uses CoolGridViewFirstRow only for the data row at index 0; headers, footers and later
        /// rows are built as usual.
        /// </summary>
        class FirstRowGrid : GridView
        {
            protected override GridViewRow CreateRow(int rowIndex, int dataSourceIndex, DataControlRowType rowType, DataControlRowState rowState)
            {
                return rowType == DataControlRowType.DataRow && rowIndex == 0
                    ? new CoolGridViewFirstRow(rowIndex, dataSourceIndex, rowType, rowState)
                    : base.CreateRow(rowIndex, dataSourceIndex, rowType, rowState);
            }
        }

        // Mono's System.Web takes over the process's configuration once loaded, so the grid renders in a domain of its own.
        [Fact]
        public void GridFirstRowRendersItsColumnGroup()
        {
            // Copies the current setup so the new domain finds the same assemblies and
            // configuration.
            AppDomain domain = AppDomain.CreateDomain("grid", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs the static RenderGrid inside the domain, and the markup comes
                // back as a string through the domain's data.
                domain.DoCallBack(RenderGrid);
                string text = (string)domain.GetData("html");
                Assert.Contains("<colgroup>", text);
                Assert.Contains("<col width=\"40px\"", text);
                Assert.Contains("<col width=\"100px\"", text);
                // With two data rows there is still only one colgroup, so only the first row
                // writes it. There are two col elements, so the hidden third column gets none. The
                // test expects the 40px column and a 100px col for the 50% column.
                Assert.Equal(1, text.Split(new[] { "<colgroup>" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(2, text.Split(new[] { "<col " }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                // Unloading in finally discards the domain, and the System.Web it loaded, even
                // when an assertion fails.
                AppDomain.Unload(domain);
            }
        }

        static void RenderGrid()
        {
            FirstRowGrid grid = new FirstRowGrid { AutoGenerateColumns = false };
            BoundField name = new BoundField { DataField = "Name" };
            name.HeaderStyle.Width = Unit.Pixel(40);
            BoundField share = new BoundField { DataField = "Share" };
            share.HeaderStyle.Width = Unit.Percentage(50);
            grid.Columns.Add(name);
            grid.Columns.Add(share);
            grid.Columns.Add(new BoundField { DataField = "Hidden", Visible = false });
            DataTable rows = new DataTable();
            rows.Columns.Add("Name"); rows.Columns.Add("Share"); rows.Columns.Add("Hidden");
            rows.Rows.Add("a", "1", "x"); rows.Rows.Add("b", "2", "y");
            grid.DataSource = rows;
            grid.DataBind();
            StringWriter html = new StringWriter();
            grid.RenderControl(new HtmlTextWriter(html));
            // Stores the markup under the "html" key, where the calling domain reads it back.
            AppDomain.CurrentDomain.SetData("html", html.ToString());
        }
    }
}
