/*
 * Builds a printable challan report from stored-procedure and SQL results, as HTML tables created
 * at run time inside the divCustom container. Page_Load reads the challan id from the query string
 * and sends users without a session role to the login page. It then decides whether the
 * custom-report radio button is shown and, on the first request, builds the internal report when
 * that radio button is checked. The two builders, BindReport and BindSampleCustomReport, walk the
 * challan's items, each item's tests and each test's parameters, calling small lookup methods for
 * quantity, test method, tester, remark, report date and a numeric-parameter check. Every database
 * step uses the one shared dbobj.dbManager and is opened, given a numbered parameter list,
 * executed and closed before the next step opens it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccessLayer;
/// <summary>
/// The protected fields are the page's declared controls. The report body itself is not declared:
/// it is created in code and added under divCustom, so it exists only in the response of the
/// request that built it.
/// </summary>
public class MasterForms_ChallanReport : System.Web.UI.Page
{
    protected RadioButton rdbtninternalReport;
    protected RadioButton rdbtnCustomReport;
    protected Label lblMsg;
    /// <summary>
    /// Receives every generated report table. Both builders clear it before adding anything, so
    /// switching reports replaces the previous output instead of stacking the two reports.
    /// </summary>
    protected HtmlGenericControl divCustom;
    /// <summary>
    /// Its visibility is decided item by item inside the builders. The custom report only ever
    /// makes it visible, while the internal report hides it once any item has the status Tested.
    /// </summary>
    protected Button btnPrint;
    protected HtmlForm form1;
    /// <summary>
    /// Set in Page_Load from the ChallanID query-string value. getChallanData and the radio-button
    /// handlers read this field, while the builders and checkAtleastOneReleaseStatus receive it as
    /// an argument. It stays 0 when the query string has no ChallanID key.
    /// </summary>
    int challanid;
    /// <summary>
    /// One data-access object per page instance, shared by every method in the class. Each method
    /// opens its dbManager, builds a fresh parameter list, executes, then closes it. Lookup helpers
    /// are always called between those steps and never while another step still has the manager
    /// open.
    /// </summary>
    AccessDB dbobj = new AccessDB(); 
    /// <summary>
    /// Runs on every request, postbacks included, in a fixed order: parse the id, check the
    /// session, refresh the custom radio button's visibility, and only then build the internal
    /// report. The build happens only on the first request. On postbacks Page_Load builds nothing,
    /// and the CheckedChanged handlers are the only other callers of the builders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing key gives null, which passes this test. Convert.ToInt32 turns a null string
        // into 0, so challanid is then 0. A non-numeric value makes Convert.ToInt32 throw a
        // FormatException before the session check runs.
        if (Request.QueryString["ChallanID"] != "")
        {
            challanid = Convert.ToInt32(Request.QueryString["ChallanID"]);

        }
        // Session.Count of zero catches an empty session. The two key checks catch a session that
        // lacks either the user id or the role, and the role is what later code compares against
        // fixed role names.
        if (Session.Count == 0 || Session["UserId"] == null || Session["UserRole"] == null)
        {
            // The one-argument Redirect ends the response, so for a request without a valid
            // session no database call or report building follows.
            Response.Redirect("~/frmLogin.aspx");


        }
        // Called before the IsPostBack test, so the custom radio button's visibility is recomputed
        // from the database on every request, postbacks included.
        checkAtleastOneReleaseStatus(challanid);
        if (!this.Page.IsPostBack)
        {
            lblMsg.Visible = false;
            // On first load only the internal report can be built, and only when its radio button
            // starts checked. The custom report is built only when its CheckedChanged handler
            // runs.
            if(rdbtninternalReport.Checked)
            {
                BindReport(challanid);

            }

            
        }
    }



    /// <summary>
    /// Shows or hides rdbtnCustomReport depending on whether sp_tbChallanItem, called with flag 23
    /// for this challan, returns rows. With rows, the button is shown for the roles Reviewing
    /// Officer, Office Staff and Testing Personnel. With an empty first table it is hidden for
    /// those roles, and with no table at all it is hidden for every role. For any other role the
    /// first two branches leave the visibility as it already was.
    /// </summary>
    public void checkAtleastOneReleaseStatus(int challanid)
    {
        dbobj.dbManager.Open();
        // Fifteen slots are reserved and indices 0 to 14 are filled below. sp_tbChallanItem
        // receives the same fifteen parameter names on every call in this page, and only the flag,
        // the ids and the status vary between callers.
        dbobj.dbManager.CreateParameters(15);
        dbobj.dbManager.AddParameters(0, "@flag", 23, "Input");
        dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanid, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input");
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input");
        dbobj.dbManager.AddParameters(7, "@Specification", "", "Input");
        dbobj.dbManager.AddParameters(8, "@Grade", "", "Input");
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input");
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input");
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", DateTime.Now, "Input");
        // Parameters 12 to 14 are declared as outputs, but this method reads only the returned
        // DataSet and never reads them back.
        dbobj.dbManager.AddParameters(12, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", "Output", 150);
        // The DataSet is filled before Close and Dispose, so its tables stay readable in memory
        // after the connection is released.
        DataSet dset = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        // Only whether the first table has rows matters here. No column of the result is read.
        if (dset.Tables.Count > 0)
        {
            if (dset.Tables[0].Rows.Count > 0)
            {
                // The Reviewing Officer branch and the Office Staff or Testing Personnel branch
                // assign the same value. The role therefore only decides whether the visibility is
                // touched at all.
                if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
                {
                    rdbtnCustomReport.Visible = true;
                }
                else if (Convert.ToString(Session["UserRole"]) == "Office Staff" || Convert.ToString(Session["UserRole"]) == "Testing Personnel")
                {
                    rdbtnCustomReport.Visible = true;
                }
            }
            else
            {
                // Same role split as above, now hiding the button because the challan produced no
                // rows.
                if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
                {
                    rdbtnCustomReport.Visible = false;
                }
                else if (Convert.ToString(Session["UserRole"]) == "Office Staff" || Convert.ToString(Session["UserRole"]) == "Testing Personnel")
                {
                    rdbtnCustomReport.Visible = false;
                }
            }
           
        }
        else
        {
            // A result with no table at all hides the button whatever the user's role.
            rdbtnCustomReport.Visible = false;
        }
    }

    /// <summary>
    /// Returns the DataSet from sp_tbChallanItem with flag 14 for the challan in the challanid
    /// field, so it depends on Page_Load having set that field first. Its parameter list is
    /// identical to the one BindSampleCustomReport builds for its item list.
    /// </summary>
    public DataSet getChallanData()
    {
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);
        dbobj.dbManager.AddParameters(0, "@flag", 14, "Input");
        dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanid, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input");
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input");
        dbobj.dbManager.AddParameters(7, "@Specification", "", "Input");
        dbobj.dbManager.AddParameters(8, "@Grade", "", "Input");
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input");
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input");
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(12, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", "Output", 150);
        DataSet dset = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        return dset;
    }

    /// <summary>
    /// Rebuilds the internal report from the challanid field, which Page_Load set earlier in the
    /// same postback because page load runs before control events. BindReport clears divCustom
    /// first.
    /// </summary>
    protected void rdbtninternalReport_CheckedChanged(object sender, EventArgs e)
    {
        BindReport(challanid);
    }
    /// <summary>
    /// Rebuilds the custom report from the challanid field set by Page_Load in the same postback.
    /// BindSampleCustomReport clears divCustom first, so the internal report disappears.
    /// </summary>
    protected void rdbtnCustomReport_CheckedChanged(object sender, EventArgs e)
    {
        BindSampleCustomReport(challanid);
    }
    /// <summary>
    /// Builds one certificate block per challan item. Each block has a header table with
    /// certificate number, date, party, challan number and date, sample description and
    /// specification with grade. One section per test follows, with a result grid and a remark row,
    /// then a conclusion and signature table and a page break. Header data comes from one SQL read.
    /// Items, tests, parameters and results come from stored procedures: one call per item, per
    /// test and per parameter.
    /// </summary>
    public void BindSampleCustomReport(int challanID)
    {
        // Clearing first means output from an earlier build never remains when this report is
        // produced.
        divCustom.Controls.Clear();
        // These locals are declared outside the item loop, so a value set while handling one item
        // is still present for the next unless that item overwrites it.
        string strTestMethodNm = "";

        string strcustname = "";
        string strchallanno = "";
        string strchallandt = "";
        string strspeciDesc = "";

        string strRemark = "";
        string speciStatus = "";
        string Specification = "";
        string grade = "";
        // Joins the challan to its customer, items, specification and grade rows. The challan date
        // is formatted with SQL Server style 106 (dd mon yyyy) and its spaces are replaced by
        // hyphens, giving dd-mon-yyyy. The item's Grade column and a comma are passed to the
        // database function split, and gradeid must match one of at most ten of its rows.
        string qry = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), Cust_Challandate, 106), ' ', '-')as  Cust_Challandate,CustNm,CustAddress,SpecNm "+
",Gradecode,grade from tbChallanMaster tbch "+
"inner join tbChallanItem tbi on tbi.ChallanID=tbch.ChallanID "+
"inner join tbCustMaster tbcust on tbch.CustID=tbcust.CustID "+
"inner join tbSpecification tbsp on tbi.Specification=tbsp.SpecID "+
"inner join tbGradeMaster tbg on  tbg.SpecID=tbsp.SpecID and "+
" gradeid in(select top 10 * from split(Grade,',')) where  tbch.challanid=@ChallanID";
       
		// Grouping folds rows that repeat the same challan, customer, description, specification
		// and grade. Only the first grouped row is read below, so when several specification and
		// grade pairs exist only one pair reaches the report.
		qry += " group by Cust_ChallanNo, Cust_ChallanDate ,CustNm,CustAddress,ItemDescription,SpecNm,Gradecode,grade";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(1);
        // Binds the method argument challanID, not the challanid field, as the query parameter.
        dbobj.dbManager.AddParameters(0, "@ChallanID", challanID, "Input");
        dbobj.dbManager.ExecuteReader(CommandType.Text, qry);
        // A single Read. When the query returns nothing, every header string keeps its empty
        // default, and Specification and grade also stay empty instead of falling back to --.
        if (dbobj.dbManager.DataReader.Read())
        {

            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
            {
                strchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challandate"]) != "")
            {
                strchallandt = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challandate"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["CustNm"]) != "")
            {
                strcustname = Convert.ToString(dbobj.dbManager.DataReader["CustNm"]);
            }

            if (Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]) != "")
            {
                // The address is appended directly after the name with no separator: name A and
                // address B give AB.
                strcustname = strcustname + Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]) != "")
            {
                Specification = Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]);
            }
            else
            {
                // A blank specification or grade code shows as -- both in the header row and in
                // the conclusion sentence at the end of the block.
                Specification = "--";
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["GradeCode"]) != "")
            {
                grade = Convert.ToString(dbobj.dbManager.DataReader["GradeCode"]);
            }
            else
            {
                grade = "--";
            }

        }
        dbobj.dbManager.Close();


        // itemid and strspecimenname also live outside the item loop, so a row with a blank ItemID
        // or ItemNm reuses the previous item's values.
        int itemid = 0;
        string strspecimenname = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);
        // Flag 14 returns the item rows read below. BindReport calls the same procedure with flag
        // 15 and an otherwise identical parameter list.
        dbobj.dbManager.AddParameters(0, "@flag", 14, "Input");
        dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input");
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input");
        dbobj.dbManager.AddParameters(7, "@Specification", "", "Input");
        dbobj.dbManager.AddParameters(8, "@Grade", "", "Input");
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input");
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input");
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(12, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", "Output", 150);
        DataSet dsetsample = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();




        // Nothing is built when the procedure returns no table or no rows, and divCustom then
        // stays empty after the Clear above.
        if (dsetsample.Tables.Count > 0)
        {

            if (dsetsample.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsetsample.Tables[0].Rows.Count; i++)
                {

                    string datereport = "";
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemID"]) != "")
                    {
                        itemid = Convert.ToInt32(dsetsample.Tables[0].Rows[i]["ItemID"]);
                    }
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemNm"]) != "")
                    {
                        strspecimenname = Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemNm"]);
                    }
                    // Unlike the id and name, the description is set for every row: to the stored
                    // text, or to -- when blank.
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemDescription"]) != "")
                    {
                        strspeciDesc = Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemDescription"]);
                    }
                    else
                    {
                        strspeciDesc = "--";
                    }

                    // Status is only overwritten when non-blank, so an item with a blank status
                    // inherits the previous item's status.
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["Status"]) != "")
                    {
                        speciStatus = Convert.ToString(dsetsample.Tables[0].Rows[i]["Status"]);
                    }

                    // btnPrint is only ever made visible here and never hidden. One Released item
                    // is enough to show it, and with none it keeps whatever visibility it already
                    // had.
                    if (speciStatus == "Released")
                    {
                        btnPrint.Visible = true;
                    }

                    // getReportDate returns an empty string when no date comes back. In that case
                    // the Date cell below shows the current server date instead.
                    datereport = getReportDate(itemid, "Released");



                    HtmlTable tblCustom = new HtmlTable();
                    tblCustom.Width = "99%";
                    tblCustom.Style.Add("border-collapse", "collapse");
                    tblCustom.CellPadding = 0;
                    tblCustom.CellSpacing = 0;

                    // temptbl starts as a borderless table, but the test loop replaces it with a
                    // new table before anything is added to it.
                    HtmlTable temptbl = new HtmlTable();
                    temptbl.Border = 0;
                    temptbl.Width = "100%";
                    temptbl.Style.Add("border-collapse", "collapse");

                    HtmlTableRow tr = new HtmlTableRow();
                    HtmlTableCell td = new HtmlTableCell();
                    HtmlTableRow row = new HtmlTableRow();
                    HtmlTableCell cell = new HtmlTableCell();
                    HtmlTableCell cell1 = new HtmlTableCell();

                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Attributes.Add("class", "myReportFont");
                    cell.Style.Add("font-weight", "bold");
                    cell.Align = "left";
                    // First header row: Certificate No with the item name (ItemNm) as its value.
                    // The Date label and date cells are then appended to this same row, so it ends
                    // up with four cells.
                    cell.InnerHtml = "Certificate No :";
                    cell.Width = "30%";
                    row.Controls.Add(cell);

                    cell1.Align = "left";
                    cell1.Width = "30%";
                    cell1.Attributes.Add("class", "myReportFont");
                    cell1.Style.Add("font-weight", "bold");
                    cell1.InnerHtml = HttpUtility.HtmlEncode(strspecimenname);
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);

                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Align = "left";
                    cell.Attributes.Add("class", "myReportFont");
                    cell.InnerHtml = "Date:";
                    cell.Style.Add("font-weight", "bold");
                    cell.Width = "10%";
                    row.Controls.Add(cell);



                    cell1.Align = "left";
                    cell1.Attributes.Add("class", "myReportFont");

                    cell1.Style.Add("font-weight", "bold");
                    // When no release date is found, today's date is formatted dd-MMM-yyyy. That
                    // text is produced locally and written without encoding, while a stored date
                    // is HTML-encoded.
                    if (datereport == "")
                    {
                        cell1.InnerHtml = DateTime.Now.ToString("dd-MMM-yyyy");
                    }
                    else
                    {
                        cell1.InnerHtml = HttpUtility.HtmlEncode(datereport);
                    }
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);

                    row = new HtmlTableRow();

                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();

                    cell.Align = "left";
                    cell.InnerHtml = "Party's Name & Add :";
                    cell.Attributes.Add("class", "myReportFont");
                    row.Controls.Add(cell);


                    cell1.Align = "left";
                    cell1.Attributes.Add("class", "myReportFont");
                    cell1.Style.Add("font-weight", "bold");
                    cell1.InnerHtml = HttpUtility.HtmlEncode(strcustname);
                    // ColSpan 3 lets the party value fill the remaining columns of the four-column
                    // header layout.
                    cell1.ColSpan = 3;
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Align = "left";
                    // Challan row: the customer challan number and the customer challan date as
                    // already formatted by the SQL query, both encoded as plain text.
                    cell.InnerHtml = "Challan No :";
                    cell.Width = "30%";
                    cell.Attributes.Add("class", "myReportFont");
                    row.Controls.Add(cell);
                    cell1.Width = "30%";
                    cell1.Align = "left";
                    cell1.Attributes.Add("class", "myReportFont");
                    cell1.InnerHtml = HttpUtility.HtmlEncode(strchallanno);
                    row.Controls.Add(cell1);



                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Attributes.Add("class", "myReportFont");
                    cell.Align = "left";
                    cell.InnerHtml = "Date :";
                    cell.Width = "10%";
                    row.Controls.Add(cell);
                    cell1.Align = "left";
                    cell1.Attributes.Add("class", "myReportFont");
                    cell1.InnerHtml = HttpUtility.HtmlEncode(strchallandt);
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);


                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();

                    cell.Align = "left";
                    cell.InnerHtml = "Sample Described as :";
                    cell.Attributes.Add("class", "myReportFont");
                    row.Controls.Add(cell);


                    cell1.Align = "left";
                    // The description cell also spans three columns, and shows -- when the item
                    // has no description.
                    cell1.InnerHtml = HttpUtility.HtmlEncode(strspeciDesc);
                    cell1.Attributes.Add("class", "myReportFont");
                    cell1.ColSpan=3;
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);


                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Attributes.Add("class", "myReportFont");
                    cell1.Attributes.Add("class", "myReportFont");

                    cell.Align = "left";
                    cell.InnerHtml = "Specification:";
                    row.Controls.Add(cell);

                    cell1.Align = "left";
                    // The specification is encoded, then the grade is appended after a literal
                    // Gr., so specification S and grade G give S  Gr. G. The ?? guard turns a null
                    // specification into an empty string before encoding.
                    cell1.InnerHtml = HttpUtility.HtmlEncode(Specification ?? "");
                    cell1.ColSpan = 3;
                    cell1.Align = "left";
                    cell1.InnerHtml = cell1.InnerHtml + "  Gr. " + HttpUtility.HtmlEncode(grade);
                    cell1.ColSpan = 3;
                    row.Controls.Add(cell1);
                    tblCustom.Controls.Add(row);
                    // tblCustom is attached to divCustom now, before the test rows are added to it
                    // below. Controls render only after the builder returns, so those later rows
                    // still appear inside it.
                    divCustom.Controls.Add(tblCustom);

                    // tblsign collects the spacer, conclusion, remark frame and signature rows
                    // placed after this item's tests.
                    HtmlTable tblsign = new HtmlTable();
                    tblsign.Style.Add("border-collapse", "collapse");
                    tblsign.Width = "99%";
                    tblsign.CellPadding = 0;
                    tblsign.CellSpacing = 0;

                    HtmlTableRow rowxnew = new HtmlTableRow();
                    HtmlTableCell cellxnew = new HtmlTableCell();
                    HtmlTableRow row1 = new HtmlTableRow();
                    HtmlTableCell cell1b = new HtmlTableCell();
                    HtmlTableCell cell1c = new HtmlTableCell();

                    // Flag 12 of sp_tbSampleTestDetails returns this item's test rows, from which
                    // TestID, TestTypeID and TestTypeNm are read. BindReport uses flag 13 for its
                    // test list.
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(11);
                    dbobj.dbManager.AddParameters(0, "@flag", 12, "Input");
                    dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input");
                    dbobj.dbManager.AddParameters(2, "@ItemID", itemid, "Input");
                    dbobj.dbManager.AddParameters(3, "@ParaID", "0", "Input");
                    dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", "Input");
                    dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input");
                    dbobj.dbManager.AddParameters(6, "@Result", "", "Input");
                    dbobj.dbManager.AddParameters(7, "@Remark", "", "Input");
                    dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output");
                    dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
                    DataSet dset_sample = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");

                    dbobj.dbManager.Close();
                    dbobj.dbManager.Dispose();

                    HtmlTableRow rowresult = new HtmlTableRow();
                    HtmlTableCell cellresult = new HtmlTableCell();
                    HtmlTable tblresult = new HtmlTable();

                    // Items without test rows still get the conclusion and signature table below,
                    // just with no result grids.
                    if (dset_sample.Tables.Count > 0 && dset_sample.Tables[0].Rows.Count > 0)
                    {
                        // testid and iTestTypeID live outside the test loop. A row with a blank id
                        // therefore reuses the previous test's value, and getQuantity,
                        // getTestRemark and getTestMethod are called with that carried value.
                        int testid = 0;
                        int iTestTypeID = 0;
                        for (int k = 0; k < dset_sample.Tables[0].Rows.Count; k++)
                        {
                            // A fresh bordered table per test, with only its bottom border styled
                            // and one empty cell. It sits in a four-column row of tblCustom and
                            // acts as a separator line above the test.
                            temptbl = new HtmlTable();
                            temptbl.Width = "100%";
                            temptbl.Border = 1;
                            temptbl.CellPadding = 0;
                            temptbl.CellSpacing = 0;
                            temptbl.Style.Add("border-collapse", "collapse");
                            row = new HtmlTableRow();
                            cell = new HtmlTableCell();
                            cell.ColSpan = 4;
                            tr = new HtmlTableRow();
                            td = new HtmlTableCell();
                            temptbl.Style.Add("border-right-style", "none");
                            temptbl.Style.Add("border-left-style", "none");
                            temptbl.Style.Add("border-top-style", "none");
                            temptbl.Style.Add("border-bottom-color", "black");
                            tr.Controls.Add(td);
                            temptbl.Controls.Add(tr);
                            cell.Controls.Add(temptbl);
                            row.Controls.Add(cell);
                            tblCustom.Controls.Add(row);

                            strTestMethodNm = "";
                            if (Convert.ToString(dset_sample.Tables[0].Rows[k]["TestID"]) != "")
                            {
                                testid = Convert.ToInt32(dset_sample.Tables[0].Rows[k]["TestID"]);
                            }
                            if (Convert.ToString(dset_sample.Tables[0].Rows[k]["TestTypeID"]) != "")
                            {
                                iTestTypeID = Convert.ToInt32(dset_sample.Tables[0].Rows[k]["TestTypeID"]);
                            }
                            // getQuantity sets how many specimen columns the grid gets. A quantity
                            // of 0 means no specimen columns in the header and no -NA- filler
                            // cells.
                            int iQuantity = getQuantity(itemid, iTestTypeID);
                            // strRemark is overwritten for every test. After the loop it holds the
                            // last test's remark, and that value decides the conclusion sentence.
                            strRemark = getTestRemark(testid, iTestTypeID);

                            rowxnew = new HtmlTableRow();
                            cellxnew = new HtmlTableCell();
                            tblresult = new HtmlTable();
                            tblresult.Style.Add("border-collapse", "collapse");
                            tblresult.Width = "100%";
                            // Header row of the result grid: the Lab Ref label and an empty cell,
                            // then one column per specimen copy and a final R/V or blank column.
                            cellxnew.InnerHtml = "<b>Lab Ref : -> </b>";
                            cellxnew.Width = "25%";
                            rowxnew.Style.Add("background-color", "#B87333");
                            rowxnew.Controls.Add(cellxnew);

                            cellxnew = new HtmlTableCell();
                            cellxnew.Attributes.Add("class", "myReportFont");
                            cellxnew.Align = "center";
                            cellxnew.InnerHtml = "<b>&nbsp;</b>";
                            rowxnew.Controls.Add(cellxnew);
                            tblresult.Controls.Add(rowxnew);

                            // Copies are numbered from 1. Item name S with quantity 3 gives S-1,
                            // S-2 and S-3, and the name is HTML-encoded inside the bold tags.
                            for (int j = 1; j <= iQuantity; j++)
                            {
                                cellxnew = new HtmlTableCell();
                                cellxnew.Attributes.Add("class", "myReportFont");
                                cellxnew.Align = "center";
                                cellxnew.InnerHtml = "<b>" + HttpUtility.HtmlEncode(strspecimenname) + "-" + j + "</b>";
                                rowxnew.Controls.Add(cellxnew);
                            }
                            // Any nonzero value from getAtleastOneNumericParaDataType adds an R/V
                            // column header. Otherwise a blank cell of width 20% takes its place.
                            if (getAtleastOneNumericParaDataType(iTestTypeID) != 0)
                            {
                                cellxnew = new HtmlTableCell();
                                cellxnew.Attributes.Add("class", "myReportFont");
                                cellxnew.Align = "center";
                                cellxnew.InnerHtml = "<b>R/V</b>";
                                rowxnew.Controls.Add(cellxnew);
                            }
                            else
                            {
                                cellxnew = new HtmlTableCell();
                                cellxnew.Attributes.Add("class", "myReportFont");
                                cellxnew.Align = "center";
                                cellxnew.Width = "20%";
                                cellxnew.InnerHtml = "<b>&nbsp;</b>";
                                rowxnew.Controls.Add(cellxnew);
                            }
                            tblresult.Controls.Add(rowxnew);

                            rowresult = new HtmlTableRow();
                            cellresult = new HtmlTableCell();
                            cellresult.Attributes.Add("class", "myReportFont");
                            cellresult.ColSpan = 4;

                            row1 = new HtmlTableRow();
                            cell1b = new HtmlTableCell();
                            cell1b.Align = "left";
                            cell1b.Style.Add("font-weight", "bold");
                            cell1b.ColSpan = 4;
                            // Bold test type name across all four columns, encoded as stored,
                            // including when it is blank.
                            cell1b.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dset_sample.Tables[0].Rows[k]["TestTypeNm"]));
                            row1.Controls.Add(cell1b);
                            tblCustom.Controls.Add(row1);

                            rowresult = new HtmlTableRow();
                            cellresult = new HtmlTableCell();
                            cellresult.Attributes.Add("class", "myReportFont");
                            cellresult.ColSpan = 4;

                            row1 = new HtmlTableRow();
                            cell1b = new HtmlTableCell();
                            cell1b.Align = "left";
                            // Label text is kept as written. The method name is only looked up
                            // when both ids are nonzero, so otherwise the cell stays empty because
                            // strTestMethodNm was reset above.
                            cell1b.InnerHtml = "TEst Method :";
                            row1.Controls.Add(cell1b);

                            cell1b = new HtmlTableCell();
                            cell1b.Align = "left";
                            cell1b.ColSpan = 3;
                            if (testid != 0 && iTestTypeID != 0)
                            {
                                strTestMethodNm = getTestMethod(testid, iTestTypeID);
                            }
                            cell1b.InnerHtml = HttpUtility.HtmlEncode(strTestMethodNm);
                            row1.Controls.Add(cell1b);
                            tblCustom.Controls.Add(row1);

                            // Flag 10 of sp_tbTestParaMaster returns the parameter rows for this
                            // test type. The item id is passed in the @ParaID slot and the type in
                            // @TestTypeID. BindReport calls the same procedure with flag 9.
                            dbobj.dbManager.Open();
                            dbobj.dbManager.CreateParameters(12);
                            dbobj.dbManager.AddParameters(0, "@flag", 10, "Input", 0);
                            dbobj.dbManager.AddParameters(1, "@ParaID", itemid, "Input", 0);
                            dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input");
                            dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input");
                            dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input");
                            dbobj.dbManager.AddParameters(5, "@TestTypeID", iTestTypeID, "Input", 0);
                            dbobj.dbManager.AddParameters(6, "@Unit", "", "Input");
                            dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input");
                            dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input");
                            dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
                            dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
                            dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
                            DataSet dsetresult = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");

                            dbobj.dbManager.Close();
                            dbobj.dbManager.Dispose();

                            // Tables[0] is read without checking Tables.Count, so the procedure
                            // must return at least one table or this line throws.
                            for (int j = 0; j < dsetresult.Tables[0].Rows.Count; j++)
                            {
                                row1 = new HtmlTableRow();
                                cell1b = new HtmlTableCell();
                                cell1b.Attributes.Add("class", "myReportFont");
                                cell1b.Align = "Left";
                                cell1b.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaNm"]));
                                row1.Controls.Add(cell1b);

                                cell1b = new HtmlTableCell();
                                cell1b.Attributes.Add("class", "myReportFont");
                                cell1b.Align = "center";
                                // Each parameter row starts with its encoded name, then its unit,
                                // which shows -- when UnitNm is blank.
                                if (Convert.ToString(dsetresult.Tables[0].Rows[j]["UnitNm"]) != "")
                                {
                                    cell1b.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsetresult.Tables[0].Rows[j]["UnitNm"]));
                                }
                                else
                                {
                                    cell1b.InnerHtml = "--";
                                }
                                row1.Controls.Add(cell1b);

                                dbobj.dbManager.Open();
                                dbobj.dbManager.CreateParameters(11);
                                // Flag 11 fetches stored results for this item, parameter and test
                                // type. This is one procedure call per parameter row, inside the
                                // per-test loop.
                                dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
                                dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input");
                                dbobj.dbManager.AddParameters(2, "@ItemID", itemid, "Input", 0);
                                dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(dsetresult.Tables[0].Rows[j]["ParaID"]), "Input", 0);
                                dbobj.dbManager.AddParameters(4, "@TestTypeID", iTestTypeID, "Input", 0);
                                dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
                                dbobj.dbManager.AddParameters(6, "@Result", "", "Input");
                                dbobj.dbManager.AddParameters(7, "@Remark", "", "Input");
                                dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
                                dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
                                dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
                                DataSet dsresult = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");

                                dbobj.dbManager.Close();
                                dbobj.dbManager.Dispose();
                                if (dsresult.Tables.Count > 0)
                                {
                                    if (dsresult.Tables[0].Rows.Count > 0)
                                    {
                                        // Every returned result row is checked, and only rows
                                        // whose ParaID equals the current parameter's add a cell.
                                        // A parameter with several matching result rows therefore
                                        // gets one cell per row, in the order the procedure
                                        // returns them.
                                        for (int l = 0; l < dsresult.Tables[0].Rows.Count; l++)
                                        {
                                            if (Convert.ToInt32(dsetresult.Tables[0].Rows[j]["ParaID"]) == Convert.ToInt32(dsresult.Tables[0].Rows[l]["ParaID"]))
                                            {
                                                cell1c = new HtmlTableCell();
                                                cell1c.Align = "right";
                                                cell1c.Attributes.Add("class", "myReportFont");
                                                if (Convert.ToString(dsresult.Tables[0].Rows[l]["ParaDataType"]) != "")
                                                {
                                                    // ParaDataType 1 results go through
                                                    // Convert.ToDecimal and ToString in the server's
                                                    // culture. Text that is not a number makes that
                                                    // conversion throw. Other data types are
                                                    // HTML-encoded as stored, and a blank result shows
                                                    // -NA- in either case.
                                                    if (Convert.ToString(dsresult.Tables[0].Rows[l]["ParaDataType"]) == "1")
                                                    {
                                                        if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                        {
                                                            cell1c.InnerHtml = Convert.ToDecimal(dsresult.Tables[0].Rows[l]["Result"]).ToString();
                                                        }
                                                        else
                                                        {
                                                            cell1c.InnerHtml = "-NA-";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                        {
                                                            cell1c.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]));
                                                        }
                                                        else
                                                        {
                                                            cell1c.InnerHtml = "-NA-";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                    {
                                                        cell1c.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]));
                                                    }
                                                    else
                                                    {
                                                        cell1c.InnerHtml = "-NA-";
                                                    }
                                                }
                                                row1.Controls.Add(cell1c);
                                            }
                                            // These attachments run for every result row, matching
                                            // or not. They place row1 in the grid and the grid
                                            // into the test's result row inside tblCustom.
                                            tblresult.Controls.Add(row1);
                                            cellresult.Controls.Add(tblresult);
                                            rowresult.Controls.Add(cellresult);
                                            tblCustom.Controls.Add(rowresult);
                                        }
                                    }
                                    else
                                    {
                                        // No stored results: one -NA- cell per specimen copy keeps
                                        // the row in line with the header. With quantity 0 nothing
                                        // is added.
                                        for (int l = 0; l < iQuantity; l++)
                                        {
                                            cell1c = new HtmlTableCell();
                                            cell1c.Attributes.Add("class", "myReportFont");
                                            cell1c.Align = "center";
                                            cell1c.InnerHtml = "-NA-";
                                            row1.Controls.Add(cell1c);
                                        }
                                    }
                                }

                                cell1b = new HtmlTableCell();
                                cell1b.Align = "center";
                                cell1b.Attributes.Add("class", "myReportFont");
                                // Requirement cell: only ParaDataType 1 gets a limit text. Other
                                // or blank data types show a non-breaking space.
                                if (Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaDataType"]) != "")
                                {
                                    if (Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaDataType"]) == "1")
                                    {
                                        // Limits are compared as text against empty and 0.000, so
                                        // 0 or 0.00 count as real values. Min 2.500 and max 4.000
                                        // give 2.500   To   4.000. Min 2.500 with max 0.000 or
                                        // blank gives 2.500 Min., and min 0.000 with a blank max
                                        // also falls into the third test, giving 0.000 Min. Min
                                        // 0.000 with max 4.000 gives 4.000 Max. Both blank, both
                                        // 0.000, or a blank min with any max give --.
                                        if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                        {
                                            cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + "   To   " + Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]);
                                        }
                                        else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "0.000")
                                        {
                                            cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                        }
                                        else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "")
                                        {
                                            cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                        }
                                        else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) == "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                        {
                                            cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) + " Max.";
                                        }
                                        else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) == "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "")
                                        {
                                            cell1b.InnerHtml = "--";
                                        }
                                        else
                                        {
                                            cell1b.InnerHtml = "--";
                                        }
                                    }
                                    else
                                    {
                                        cell1b.InnerHtml = "&nbsp;";
                                    }
                                }
                                else
                                {
                                    cell1b.InnerHtml = "&nbsp;";
                                }
                                row1.Controls.Add(cell1b);
                                tblresult.Controls.Add(row1);
                                cellresult.Controls.Add(tblresult);
                                rowresult.Controls.Add(cellresult);
                            }
                            // The result row holding the grid is attached again after all
                            // parameter rows are processed.
                            tblCustom.Controls.Add(rowresult);

                            row = new HtmlTableRow();
                            cell = new HtmlTableCell();
                            cell1 = new HtmlTableCell();
                            cell.Align = "left";
                            // Per-test remark row with the text returned by getTestRemark,
                            // encoded, spanning three columns.
                            cell.InnerHtml = "Remark:";
                            cell.Attributes.Add("class", "myReportFont");
                            row.Controls.Add(cell);
                            cell1.Align = "left";
                            cell1.InnerHtml = HttpUtility.HtmlEncode(strRemark);
                            cell1.Attributes.Add("class", "myReportFont");
                            cell1.ColSpan = 3;
                            row.Controls.Add(cell1);
                            tblCustom.Controls.Add(row);

                            // Empty 25px row separating this test from the next one.
                            row = new HtmlTableRow();
                            cell = new HtmlTableCell();
                            cell.InnerHtml = "<b></b>";
                            cell.Align = "center";
                            cell.ColSpan = 4;
                            cell.Height = "25px";
                            row.Controls.Add(cell);
                            tblCustom.Controls.Add(row);
                        }
                    }

                    // Start of the signature area: a spacer row, then wrapper rows for
                    // tblconclusion and tblremark. tblconclusion is placed into tblsign before its
                    // own row is filled below.
                    temptbl = new HtmlTable();
                    temptbl.Width = "100%";
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell.ColSpan = 4;
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);
                    cell.Controls.Add(temptbl);
                    row.Controls.Add(cell);
                    tblsign.Controls.Add(row);

                    HtmlTable tblconclusion = new HtmlTable();
                    tblconclusion.Width = "100%";
                    tblconclusion.CellPadding = 0;
                    tblconclusion.CellSpacing = 0;
                    tblconclusion.Style.Add("border-right-style", "none");
                    tblconclusion.Style.Add("border-left-style", "none");
                    tblconclusion.Style.Add("border-top-style", "none");
                    tblconclusion.Style.Add("border-bottom-color", "black");
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell.ColSpan = 5;
                    cell.Width = "100%";
                    cell.Controls.Add(tblconclusion);
                    row.Controls.Add(cell);
                    tblsign.Controls.Add(row);

                    // tblremark receives no rows in this method, so only its bordered frame is
                    // rendered.
                    HtmlTable tblremark = new HtmlTable();
                    tblremark.Width = "100%";
                    tblremark.CellPadding = 0;
                    tblremark.CellSpacing = 0;
                    tblremark.Border = 1;
                    tblremark.Style.Add("border-right-style", "none");
                    tblremark.Style.Add("border-left-style", "none");
                    tblremark.Style.Add("border-top-style", "none");
                    tblremark.Style.Add("border-bottom-color", "black");
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell.ColSpan = 5;
                    cell.Width = "100%";
                    cell.Controls.Add(tblremark);
                    row.Controls.Add(cell);
                    tblsign.Controls.Add(row);

                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Attributes.Add("class", "myReportFont");
                    cell1.Attributes.Add("class", "myReportFont");
                    cell.Align = "left";
                    cell.Width = "10%";
                    // Conclusion row: a bold Remark label, then a sentence built from
                    // Specification and grade.
                    cell.InnerHtml = "<b>Remark :</b>";
                    row.Controls.Add(cell);
                    tblCustom.Controls.Add(row);
                    row.Controls.Add(cell);
                    cell1.Align = "left";
                    cell1.Width = "90%";
                    // Exact, case-sensitive match against Satisfactory. Any other text, including
                    // an empty remark, selects the negative wording. strRemark holds the last
                    // processed test's remark, or a previous item's remark when this item had no
                    // tests.
                    if (strRemark == "Satisfactory")
                    {
                        cell1.InnerHtml = "The material conforms to " + HttpUtility.HtmlEncode(Specification) + "  Gr.  " + HttpUtility.HtmlEncode(grade) + " with respect to test carried out. ";
                    }
                    else
                    {
                        cell1.InnerHtml = "The material doesnot conforms to " + HttpUtility.HtmlEncode(Specification) + "  Gr.  " + HttpUtility.HtmlEncode(grade) + " with respect to test carried out. ";
                    }
                    cell1.ColSpan = 3;
                    row.Controls.Add(cell1);
                    tblconclusion.Controls.Add(row);

                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell1 = new HtmlTableCell();
                    cell.Align = "left";
                    // Signature row with the laboratory name in bold on the left and a Checked By
                    // label right-aligned across three columns.
                    cell.InnerHtml = "For NORTHWIND TESTING LABORATORY:";
                    cell.Style.Add("font-weight", "bold");
                    cell.Attributes.Add("class", "myReportFont");
                    row.Controls.Add(cell);
                    cell1.Align = "right";
                    cell1.InnerHtml = "Checked By :";
                    cell1.ColSpan = 3;
                    row.Controls.Add(cell1);
                    tblsign.Controls.Add(row);

                    // tblsign follows tblCustom inside divCustom, so each item renders header,
                    // tests, then conclusion and signature, in that order.
                    divCustom.Controls.Add(tblsign);

                    // A one-cell table whose cell has page-break-before: always, so in print the
                    // next item's block starts on a new page.
                    HtmlTable divbreak = new HtmlTable();
                    rowxnew = new HtmlTableRow();
                    cellxnew = new HtmlTableCell();
                    cellxnew.Style.Add("page-break-before", "always");
                    cellxnew.InnerHtml = "</br></br>";
                    rowxnew.Controls.Add(cellxnew);
                    divbreak.Controls.Add(rowxnew);
                    divCustom.Controls.Add(divbreak);
                }
            }
        }
    }






    /// <summary>
    /// Builds the internal report. Each challan item gets one table with a fixed laboratory
    /// heading, lab reference and date, party, sample description and challan reference. For each
    /// test there is a block with type, method, a result grid, a remark box and the tester's name,
    /// then a page break. It also sets btnPrint from the items' statuses. Data arrives as in
    /// BindSampleCustomReport, but with different procedure flags and no specification or grade
    /// lookup.
    /// </summary>
    public void BindReport(int challanID)
    {
        divCustom.Controls.Clear();
        // checkone switches to true at the first item whose status is Tested and is never reset
        // within this call.
        bool checkone = false;
        string strcustname = "";
        string strchallanno = "";
        string strspeciDesc = "";
        
        string strRemark = "";
        string speciStatus = "";
        string datereport = "";
        string strTestType = "";

        // Only the customer name, address and challan number are read from the first row of this
        // query, which is bound to the challanID argument.
        string qry = "select CustNm,CustAddress, " +
"Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate  " +
"from tbChallanMaster tbch " +
"inner join tbcustmaster tbc  on tbc.CustID=tbch.CustID where  tbch.challanid=@ChallanID";

        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(1);
        dbobj.dbManager.AddParameters(0, "@ChallanID", challanID, "Input");
        dbobj.dbManager.ExecuteReader(CommandType.Text, qry);
        if (dbobj.dbManager.DataReader.Read())
        {

            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
            {
                strchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["CustNm"]) != "")
            {
                strcustname = Convert.ToString(dbobj.dbManager.DataReader["CustNm"]);
            }

            // The address is appended straight after the name with no separator, as in the custom
            // report.
            if (Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]) != "")
            {
                strcustname = strcustname + Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]);
            }

        }
        dbobj.dbManager.Close();


        int itemid = 0;
        string strspecimenname = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);
        // Flag 15 returns the item rows read below. The other fourteen parameters match the custom
        // report's item call.
        dbobj.dbManager.AddParameters(0, "@flag", 15, "Input");
        dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input");
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input");
        dbobj.dbManager.AddParameters(7, "@Specification", "", "Input");
        dbobj.dbManager.AddParameters(8, "@Grade", "", "Input");
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input");
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input");
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(12, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", "Output", 150);
        DataSet dsetsample = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();




        if (dsetsample.Tables.Count > 0)
        {

            if (dsetsample.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsetsample.Tables[0].Rows.Count; i++)
                {

                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemID"]) != "")
                    {
                        itemid = Convert.ToInt32(dsetsample.Tables[0].Rows[i]["ItemID"]);
                    }
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemNm"]) != "")
                    {
                        strspecimenname = Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemNm"]);
                    }

                    // Status, ItemID and ItemNm only change when non-blank, so blank values carry
                    // over from the previous item.
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["Status"]) != "")
                    {
                        speciStatus = Convert.ToString(dsetsample.Tables[0].Rows[i]["Status"]);
                    }
                    if (Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemDescription"]) != "")
                    {
                        strspeciDesc = Convert.ToString(dsetsample.Tables[0].Rows[i]["ItemDescription"]);
                    }
                    else
                    {
                        // The description is reset for each item, and an empty value shows as --
                        // in the table further down.
                        strspeciDesc = "";
                    }

                    // Once any item is Tested, btnPrint is hidden for that item and for every
                    // later one. It ends visible only if no item has been Tested. Statuses
                    // Released, Tested, Released give visible, hidden, hidden.
                    if (speciStatus == "Tested" && checkone == false)
                    {
                        checkone = true;
                    }

                    if (checkone)
                    {
                        btnPrint.Visible = false;
                    }
                    else
                    {
                        btnPrint.Visible = true;
                    }


                    // Asks for the date stored for status Tested, where the custom report asks for
                    // Released. A blank result again falls back to today's date.
                    datereport = getReportDate(itemid, "Tested");


                    HtmlTable divtable;
                    HtmlTable tblCustom = new HtmlTable();
                    HtmlTable temptbl = new HtmlTable();
                    temptbl.Width = "100%";


                    tblCustom.Style.Add("border-collapse", "collapse");
                    tblCustom.Width = "100%";
                    HtmlTableRow tr = new HtmlTableRow();
                    HtmlTableCell td = new HtmlTableCell();

                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();
                    // Fixed two-column heading: the laboratory name line and the address line,
                    // both centred and bold.
                    td.InnerHtml = "NORTHWIND TESTING LABORATORY";
                    td.Attributes.Add("class", "myReportFont");
                    td.Style.Add("font-weight", "bold");
                    td.ColSpan = 2;
                    td.Align = "Center";
                    tr.Controls.Add(td);
                    tblCustom.Controls.Add(tr);

                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();
                    td.InnerHtml = "12 Sample Industrial Estate,Example City-000000";
                    td.Style.Add("font-weight", "bold");
                    td.Attributes.Add("class", "myReportFont");
                    td.ColSpan = 2;
                    td.Align = "Center";
                    tr.Controls.Add(td);
                    tblCustom.Controls.Add(tr);

                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();

                    td = new HtmlTableCell();
                    td.Align = "Center";
                    td.InnerHtml = "&nbsp;";
                    td.ColSpan = 2;
                    // 25px spacer row below the heading.
                    td.Height = "25px";
                    tr.Controls.Add(td);
                    tblCustom.Controls.Add(tr);
                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();
                    td.ColSpan = 2;

                    // temptbl is placed into tblCustom now and filled afterwards. Rows added to it
                    // later still render, because rendering happens after the build finishes.
                    td.Controls.Add(temptbl);
                    tr.Controls.Add(td);
                    tblCustom.Controls.Add(tr);


                    // Lab Ref row of temptbl: the item name, then the report date, in four cells.
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.Width = "15%";
                    td.Align = "left";
                    td.InnerHtml = "Lab Ref.:";
                    td.Style.Add("font-weight", "bold");
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    td = new HtmlTableCell();
                    td.Width = "25%";
                    td.Align = "left";
                    td.InnerHtml = HttpUtility.HtmlEncode(strspecimenname);
                    td.Style.Add("font-weight", "bold");
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    td = new HtmlTableCell();
                    td.Width = "15%";
                    td.Align = "center";
                    td.InnerHtml = "Date :";
                    td.Style.Add("font-weight", "bold");
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    td = new HtmlTableCell();
                    td.Width = "25%";
                    td.Align = "left";
                    // Same fallback as the custom report: a blank stored date shows today's date
                    // as dd-MMM-yyyy, while a stored date is shown encoded as returned.
                    if (datereport == "")
                    {
                        td.InnerHtml = DateTime.Now.ToString("dd-MMM-yyyy");
                    }
                    else
                    {
                        td.InnerHtml = HttpUtility.HtmlEncode(datereport);
                    }
                    td.Style.Add("font-weight", "bold");
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);



                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();


                    // tbl4 and tbl5 are bordered tables with only the bottom edge styled and one
                    // empty row. Each sits in a four-column row of temptbl as a divider between
                    // sections.
                    HtmlTable tbl4 = new HtmlTable();
                    tbl4.Width = "100%";
                    tbl4.Style.Add("border-collapse", "collapse");
                    tbl4.Width = "100%";
                    tbl4.BgColor = "transparent";
                    tbl4.Border = 1;
                    tbl4.Style.Add("cellpadding", "0");
                    td.Align = "Center";
                    tbl4.Style.Add("border-right-style", "none");
                    tbl4.Style.Add("border-left-style", "none");
                    tbl4.Style.Add("border-top-style", "none");
                    tbl4.Style.Add("border-bottom-color", "black");
                    tr.Controls.Add(td);
                    tbl4.Controls.Add(tr);

                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.ColSpan = 4;
                    td.Controls.Add(tbl4);
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();

                    

                    // Party row in its own full-width table, wrapped in a four-column cell of
                    // temptbl, with the name and address in bold.
                    HtmlTable tbl = new HtmlTable();
                    tbl.Width = "100%";
                    tbl.Style.Add("border-collapse", "collapse");
                    tbl.Width = "100%";
                 
                    
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.Align = "left";
                    td.InnerHtml = "Party's Name & Address :";
                    td.Attributes.Add("class", "myReportFont");
                    td.Width = "35%";
                    tr.Controls.Add(td);
                    tr.Controls.Add(td);
                    tbl.Controls.Add(tr);

                    td = new HtmlTableCell();
                    td.Attributes.Add("class", "myReportFont");
                    td.Style.Add("font-weight", "bold");
                    td.InnerHtml = HttpUtility.HtmlEncode(strcustname);
                    td.Align = "left";
                    tr.Controls.Add(td);
                    tbl.Controls.Add(tr);
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.ColSpan = 4;
                    td.Controls.Add(tbl);
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);

                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();


                    HtmlTable tbl5 = new HtmlTable();
                    tbl5.Width = "100%";
                    tbl5.Style.Add("border-collapse", "collapse");
                    tbl5.Width = "100%";
                    tbl5.BgColor = "transparent";
                    tbl5.Border = 1;
                    tbl5.Height = "0%";
                    td.Align = "Center";
                    tbl5.Style.Add("border-right-style", "none");
                    tbl5.Style.Add("border-left-style", "none");
                    tbl5.Style.Add("border-top-style", "none");
                    tbl5.Style.Add("border-bottom-color", "black");
                    tr.Controls.Add(td);
                    tbl5.Controls.Add(tr);

                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.ColSpan = 4;
                    td.Controls.Add(tbl5);
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);
                    // tbln1 holds the sample description row, a 2px spacer and the Ref row with
                    // the customer challan number.
                    HtmlTable tbln1 = new HtmlTable();
                    tbln1.Width = "100%";
                    tbln1.Style.Add("border-collapse", "collapse");
                    tbln1.Width = "100%";
                    tr = new HtmlTableRow();

                    td = new HtmlTableCell();
                    td.Align = "left";
                    td.InnerHtml = "Sample Description :";
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    td.Width = "25%";
                    tr.Controls.Add(td);

                    tbln1.Controls.Add(tr);

                    td = new HtmlTableCell();
                    td.Attributes.Add("class", "myReportFont");
                    if (strspeciDesc != "")
                    {
                        td.InnerHtml = HttpUtility.HtmlEncode(strspeciDesc);
                    }
                    else
                    {
                        td.InnerHtml = "--";
                    }

                    td.Align = "left";
                    tr.Controls.Add(td);
                    tbln1.Controls.Add(tr);


                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.Align = "Center";
                    td.InnerHtml = "&nbsp;";
                    td.ColSpan = 2;
                    td.Height = "2px";
                    tr.Controls.Add(td);
                    tbln1.Controls.Add(tr);


                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.Align = "left";
                    td.InnerHtml = "Ref :";
                    td.Attributes.Add("class", "myReportFont");
                    tr.Controls.Add(td);
                    tr.Controls.Add(td);
                    tbln1.Controls.Add(tr);

                    td = new HtmlTableCell();
                    td.Attributes.Add("class", "myReportFont");
                    td.InnerHtml = HttpUtility.HtmlEncode(strchallanno);
                    td.Align = "left";
                    tr.Controls.Add(td);
                    tbln1.Controls.Add(tr);


                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.ColSpan = 4;
                    td.Controls.Add(tbln1);
                    tr.Controls.Add(td);
                    temptbl.Controls.Add(tr);


                    DataSet dset_sample;
                    int testid = 0;
                    int iTestTypeID = 0;

                    int iQuantity = 0;
                    // An itemid of 0 skips the test section entirely, so the item gets only its
                    // heading block and a page break. Because itemid carries over, this happens
                    // only while every row so far has had a blank ItemID.
                    if (itemid != 0)
                    {
                        dbobj.dbManager.Open();
                        dbobj.dbManager.CreateParameters(11);
                        // Flag 13 returns this item's test rows for the internal report.
                        dbobj.dbManager.AddParameters(0, "@flag", 13, "Input");
                        dbobj.dbManager.AddParameters(1, "@TestID", 0, "Input");
                        dbobj.dbManager.AddParameters(2, "@ItemID", itemid, "Input");
                        dbobj.dbManager.AddParameters(3, "@ParaID", "0", "Input");
                        dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", "Input");
                        dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input");
                        dbobj.dbManager.AddParameters(6, "@Result", "", "Input");
                        dbobj.dbManager.AddParameters(7, "@Remark", "", "Input");
                        dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output");
                        dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
                        dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
                        dset_sample = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");



                        dbobj.dbManager.Close();
                        dbobj.dbManager.Dispose();



                        if (dset_sample.Tables.Count > 0)
                        {
                            if (dset_sample.Tables[0].Rows.Count > 0)
                            {
                                for (int k = 0; k < dset_sample.Tables[0].Rows.Count; k++)
                                {
                                    // The method name is reset for each test, so a test with a
                                    // zero id shows the -- filler rather than the previous test's
                                    // method.
                                    string strTestMethodNm = "";
                                    if (Convert.ToString(dset_sample.Tables[0].Rows[k]["TestID"]) != "")
                                    {
                                        testid = Convert.ToInt32(dset_sample.Tables[0].Rows[k]["TestID"]);
                                    }
                                    if (Convert.ToString(dset_sample.Tables[0].Rows[k]["TestTypeID"]) != "")
                                    {
                                        iTestTypeID = Convert.ToInt32(dset_sample.Tables[0].Rows[k]["TestTypeID"]);
                                    }
                                    if (testid != 0 && iTestTypeID != 0)
                                    {
                                        strTestMethodNm = getTestMethod(testid, iTestTypeID);
                                    }



                                    // Quantity sets the number of specimen columns exactly as in
                                    // the custom report, and is looked up with the carried-over
                                    // test type id when this row's is blank.
                                    iQuantity = getQuantity(itemid, iTestTypeID);

                                     // divtable is this test's block: the type name, the method,
                                     // then a row holding the result grid, followed by the remark
                                     // and tester table.
                                     divtable = new HtmlTable();
                                    strRemark = getTestRemark(testid, iTestTypeID);

                                    if (Convert.ToString(dset_sample.Tables[0].Rows[k]["TestTypeNm"]) != "")
                                    {
                                        strTestType = Convert.ToString(dset_sample.Tables[0].Rows[k]["TestTypeNm"]);
                                    }
                                    else
                                    {
                                        strTestType = "";
                                    }

                                    divtable.Style.Add("border-collapse", "collapse");
                                    divtable.Width = "100%";
                                    divtable.CellPadding = 0;
                                    divtable.CellSpacing = 0;

                                    HtmlTableRow rowxnew = new HtmlTableRow();
                                    HtmlTableCell cellxnew = new HtmlTableCell();
                                    HtmlTableRow row1 = new HtmlTableRow();
                                    HtmlTableCell cell1b = new HtmlTableCell();
                                    HtmlTableCell cell1c = new HtmlTableCell();


                                    rowxnew = new HtmlTableRow();
                                    cellxnew = new HtmlTableCell();
                                    rowxnew = new HtmlTableRow();
                                    cellxnew.Attributes.Add("class", "myReportFont");
                                    cellxnew.Style.Add("font-weight", "bold");
                                    cellxnew.ColSpan = 2;

                                    // A blank test type name shows as -- across both columns.
                                    if (strTestType != "")
                                    {
                                        cellxnew.InnerHtml = HttpUtility.HtmlEncode(strTestType);
                                    }
                                    else
                                    {
                                        cellxnew.InnerHtml = "--";
                                    }

                                    cellxnew.Align = "left";
                                    rowxnew.Controls.Add(cellxnew);
                                    divtable.Controls.Add(rowxnew);


                                    rowxnew = new HtmlTableRow();
                                    cellxnew = new HtmlTableCell();
                                    cellxnew.Attributes.Add("class", "myReportFont");
                                    cellxnew.InnerHtml = "Test Method  ";
                                    cellxnew.Align = "left";
                                    cellxnew.Width = "25%";
                                    rowxnew.Controls.Add(cellxnew);
                                    cellxnew = new HtmlTableCell();
                                    cellxnew.Align = "left";
                                    if (strTestMethodNm != "")
                                    {
                                        cellxnew.InnerHtml = HttpUtility.HtmlEncode(strTestMethodNm);
                                    }
                                    else
                                    {
                                        // When no method name is found the cell shows -- padded
                                        // with non-breaking spaces.
                                        cellxnew.InnerHtml = "--&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                                    }
                                    cellxnew.Width = "75%";
                                    rowxnew.Controls.Add(cellxnew);
                                    divtable.Controls.Add(rowxnew);

                                    HtmlTable tblresult = new HtmlTable();
                                    tblresult.Width = "100%";
                                    tblresult.CellPadding = 0;
                                    tblresult.CellSpacing = 0;
                                    tblresult.Style.Add("border-collapse", "collapse");


                                    rowxnew = new HtmlTableRow();
                                    cellxnew = new HtmlTableCell();
                                    cellxnew.Attributes.Add("class", "myReportFont");
                                    // tblresult is inserted into divtable before it has any rows.
                                    // The header and parameter rows added below still render
                                    // inside it.
                                    cellxnew.Controls.Add(tblresult);

                                    cellxnew.Align = "left";
                                    cellxnew.Width = "100%";
                                    rowxnew.Controls.Add(cellxnew);

                                    cellxnew.ColSpan = 2;
                                    rowxnew.Controls.Add(cellxnew);
                                    divtable.Controls.Add(rowxnew);


                                    rowxnew = new HtmlTableRow();
                                    cellxnew = new HtmlTableCell();

                                    cellxnew.Attributes.Add("class", "myReportFont");
                                    // Grid header: the Lab Ref label, one column per specimen
                                    // copy, the R/V or blank column, then one more blank 20% cell
                                    // that the custom report does not add.
                                    cellxnew.InnerHtml = "<b>Lab Ref : -> </b>";
                                    cellxnew.Width = "25%";
                                    rowxnew.Style.Add("background-color", "#B87333");
                                    rowxnew.Controls.Add(cellxnew);



                                    for (int j = 1; j <= iQuantity; j++)
                                    {
                                        cellxnew = new HtmlTableCell();
                                        cellxnew.Align = "center";
                                        cellxnew.InnerHtml = "<b>" + HttpUtility.HtmlEncode(strspecimenname) + "-" + j + "</b>";
                                        rowxnew.Controls.Add(cellxnew);
                                    }
                                    if (getAtleastOneNumericParaDataType(iTestTypeID) != 0)
                                    {
                                        cellxnew = new HtmlTableCell();
                                        cellxnew.Attributes.Add("class", "myReportFont");
                                        cellxnew.Align = "center";
                                        cellxnew.InnerHtml = "<b>R/V</b>";
                                        rowxnew.Controls.Add(cellxnew);
                                    }
                                    else
                                    {
                                        cellxnew = new HtmlTableCell();
                                        cellxnew.Attributes.Add("class", "myReportFont");
                                        cellxnew.Align = "center";
                                        cellxnew.Width = "20%";
                                        cellxnew.InnerHtml = "<b>&nbsp;</b>";
                                        rowxnew.Controls.Add(cellxnew);
                                    }

                                    cellxnew = new HtmlTableCell();
                                    cellxnew.Attributes.Add("class", "myReportFont");
                                    cellxnew.Align = "center";
                                    cellxnew.Width = "20%";
                                    cellxnew.InnerHtml = "<b>&nbsp;</b>";
                                    rowxnew.Controls.Add(cellxnew);


                                    tblresult.Controls.Add(rowxnew);

                                    DataSet dsetresult = new DataSet();

                                    dbobj.dbManager.Open();
                                    dbobj.dbManager.CreateParameters(12);
                                    // Flag 9 returns the parameter rows here. As in the custom
                                    // report, the item id goes in the @ParaID slot and the test
                                    // type in @TestTypeID.
                                    dbobj.dbManager.AddParameters(0, "@flag", 9, "Input", 0);
                                    dbobj.dbManager.AddParameters(1, "@ParaID", itemid, "Input", 0);
                                    dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input");
                                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input");
                                    dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input");
                                    dbobj.dbManager.AddParameters(5, "@TestTypeID", iTestTypeID, "Input", 0);
                                    dbobj.dbManager.AddParameters(6, "@Unit", "", "Input");
                                    dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input");
                                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input");
                                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
                                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
                                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
                                    dsetresult = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");

                                    dbobj.dbManager.Close();
                                    dbobj.dbManager.Dispose();



                                    // Each parameter row holds its name, its matching result cells
                                    // and the requirement text. This report has no unit column.
                                    // Tables[0] must exist here as well.
                                    for (int j = 0; j < dsetresult.Tables[0].Rows.Count; j++)
                                    {
                                        row1 = new HtmlTableRow();
                                        cell1b = new HtmlTableCell();
                                        cell1b.Attributes.Add("class", "myReportFont");
                                        cell1b.Align = "Left";
                                        cell1b.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaNm"]));
                                        row1.Controls.Add(cell1b);

                                        dbobj.dbManager.Open();
                                        dbobj.dbManager.CreateParameters(11);
                                        dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
                                        dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input");
                                        dbobj.dbManager.AddParameters(2, "@ItemID", itemid, "Input", 0);
                                        dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(dsetresult.Tables[0].Rows[j]["ParaID"]), "Input", 0);
                                        dbobj.dbManager.AddParameters(4, "@TestTypeID", iTestTypeID, "Input", 0);
                                        dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
                                        dbobj.dbManager.AddParameters(6, "@Result", "", "Input");
                                        dbobj.dbManager.AddParameters(7, "@Remark", "", "Input");
                                        dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
                                        dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
                                        dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
                                        // One result call per parameter, with flag 11 and the
                                        // item, parameter and test type ids, the same as in the
                                        // custom report.
                                        DataSet dsresult = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");

                                        dbobj.dbManager.Close();
                                        dbobj.dbManager.Dispose();
                                        if (dsresult.Tables.Count > 0)
                                        {
                                            if (dsresult.Tables[0].Rows.Count > 0)
                                            {
                                                // Same matching as the custom report: a result row
                                                // adds a cell only when its ParaID equals the
                                                // parameter's, and row1 is attached to tblresult on
                                                // every pass.
                                                for (int l = 0; l < dsresult.Tables[0].Rows.Count; l++)
                                                {
                                                    if (Convert.ToInt32(dsetresult.Tables[0].Rows[j]["ParaID"]) == Convert.ToInt32(dsresult.Tables[0].Rows[l]["ParaID"]))
                                                    {
                                                        cell1c = new HtmlTableCell();
                                                        cell1c.Attributes.Add("class", "myReportFont");
                                                        cell1c.Align = "right";
                                                        if (Convert.ToString(dsresult.Tables[0].Rows[l]["ParaDataType"]) != "")
                                                        {
                                                            if (Convert.ToString(dsresult.Tables[0].Rows[l]["ParaDataType"]) == "1")
                                                            {
                                                                if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                                {
                                                                    cell1c.InnerHtml = Convert.ToDecimal(dsresult.Tables[0].Rows[l]["Result"]).ToString();
                                                                }
                                                                else
                                                                {
                                                                    cell1c.InnerHtml = "-NA-";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                                {
                                                                    cell1c.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]));
                                                                }
                                                                else
                                                                {
                                                                    cell1c.InnerHtml = "-NA-";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]) != "")
                                                            {
                                                                cell1c.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsresult.Tables[0].Rows[l]["Result"]));
                                                            }
                                                            else
                                                            {
                                                                cell1c.InnerHtml = "-NA-";
                                                            }

                                                        }

                                                        row1.Controls.Add(cell1c);



                                                    }
                                                    tblresult.Controls.Add(row1);

                                                }


                                            }
                                            else
                                            {
                                                // No stored results gives one -NA- cell per specimen
                                                // copy, and none at all when the quantity is 0.
                                                for (int l = 0; l < iQuantity; l++)
                                                {
                                                    cell1c = new HtmlTableCell();
                                                    cell1c.Attributes.Add("class", "myReportFont");
                                                    cell1c.Align = "center";
                                                    cell1c.InnerHtml = "-NA-";
                                                    row1.Controls.Add(cell1c);
                                                }
                                            }

                                        }

                                        cell1b = new HtmlTableCell();
                                        cell1b.Attributes.Add("class", "myReportFont");
                                        cell1b.Align = "center";
                                        // The requirement text follows the same rules as the
                                        // custom report: ParaDataType 1 gets a range, a minimum, a
                                        // maximum or --, and other types get a non-breaking space.
                                        if (Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaDataType"]) != "")
                                        {
                                            if (Convert.ToString(dsetresult.Tables[0].Rows[j]["ParaDataType"]) == "1")
                                            {
                                                if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                                {
                                                    cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + "   To   " + Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]);
                                                }
                                                else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "0.000")
                                                {
                                                    cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                                }
                                                else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "")
                                                {
                                                    cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                                }
                                                else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) == "0.000" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                                {
                                                    cell1b.InnerHtml = Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) + " Max.";
                                                }
                                                else if (Convert.ToString(dsetresult.Tables[0].Rows[j]["MinValue"]) == "" && Convert.ToString(dsetresult.Tables[0].Rows[j]["MaxValue"]) == "")
                                                {
                                                    cell1b.InnerHtml = "--";
                                                }
                                                else
                                                {
                                                    cell1b.InnerHtml = "--";
                                                }
                                            }
                                            else
                                            {
                                                cell1b.InnerHtml = "&nbsp;";
                                            }
                                        }
                                        else
                                        {
                                            cell1b.InnerHtml = "&nbsp;";
                                        }


                                        row1.Controls.Add(cell1b);
                                        tblresult.Controls.Add(row1);
                                    }

                                   


                                    // temptbl now points to a new table that carries the remark
                                    // box and the tester name. The earlier temptbl stays where it
                                    // was placed in tblCustom's heading.
                                    temptbl = new HtmlTable();
                                    temptbl.Width = "100%";
                                    temptbl.Style.Add("border-collapse", "collapse");
                                    temptbl.Width = "100%";
                                    temptbl.Style.Add("cellpadding", "0");
                                    tr = new HtmlTableRow();

                                    td = new HtmlTableCell();
                                    td.ColSpan = 3;
                                    td.Align = "Center";

                                    td.Controls.Add(temptbl);
                                    tr.Controls.Add(td);
                                    divtable.Controls.Add(tr);

                                    tr = new HtmlTableRow();
                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    td.Width = "40%";
                                    td.InnerHtml = "<b>Remark : </b>";
                                    tr.Controls.Add(td);
                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    // A multi-line TextBox 400 pixels wide shows the test remark,
                                    // and stays empty when the remark is blank.
                                    TextBox txtfinalRemark = new TextBox();
                                    txtfinalRemark.Width = 400;
                                    if (strRemark != "")
                                    {
                                        txtfinalRemark.Text = strRemark;
                                    }
                                    txtfinalRemark.CssClass = "myReportFont";
                                    txtfinalRemark.TextMode = TextBoxMode.MultiLine;
                                    // The box is disabled for Testing Personnel and Office Staff
                                    // and enabled for every other role, including Reviewing
                                    // Officer.
                                    if (Convert.ToString(Session["UserRole"]) == "Testing Personnel" || Convert.ToString(Session["UserRole"]) == "Office Staff")
                                    {
                                        txtfinalRemark.Enabled = false;
                                    }
                                    else
                                    {
                                        txtfinalRemark.Enabled = true;
                                    }

                                    td.Controls.Add(txtfinalRemark);
                                    tr.Controls.Add(td);
                                    temptbl.Controls.Add(tr);

                                    tr = new HtmlTableRow();
                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    td.InnerHtml = "<b>Testing Personnel:</b>";

                                    td.Align = "center";
                                    tr.Controls.Add(td);
                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    // The tester name comes from getTesterName for the same test
                                    // and type ids, HTML-encoded inside bold tags.
                                    td.InnerHtml = "<b>" + HttpUtility.HtmlEncode(getTesterName(testid, iTestTypeID)) + "</b>";
                                    td.Align = "left";
                                    tr.Controls.Add(td);
                                    temptbl.Controls.Add(tr);




                                    tr = new HtmlTableRow();

                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    td.ColSpan = 2;
                                    td.Align = "center";
                                  
                                   
                                    // divtable goes into a two-column row of tblCustom, followed
                                    // by a 25px spacer row before the next test.
                                    td.Controls.Add(divtable);
                                    tr.Controls.Add(td);
                                    tblCustom.Controls.Add(tr);

                                    tr = new HtmlTableRow();
                                    td = new HtmlTableCell();
                                    td.Attributes.Add("class", "myReportFont");
                                    td.InnerHtml = "<b></b>";
                                    td.Align = "center";
                                    td.ColSpan = 2;
                                    td.Height = "25px";
                                    tr.Controls.Add(td);
                                    tblCustom.Controls.Add(tr);
                                }








                            }
                        }
                    }
                    // tblCustom is attached only after all its tests are built, then the
                    // page-break table follows, so each item prints on its own page.
                    divCustom.Controls.Add(tblCustom);
                    HtmlTable divbreak = new HtmlTable();
                    tr = new HtmlTableRow();
                    td = new HtmlTableCell();
                    td.Style.Add("page-break-before", "always");
                    td.InnerHtml = "</br></br>";
                    tr.Controls.Add(td);
                    divbreak.Controls.Add(tr);

                    divCustom.Controls.Add(divbreak);

                }
          
            }
        }
    }
    /// <summary>
    /// Two-step lookup. sp_tbSampleTest with flag 3 yields a test id for the item through its
    /// output parameters. sp_tbSampleTestType with flag 3 then returns a scalar for that test id
    /// and the given test type. The result is 0 when no test id is found, and callers then draw no
    /// specimen columns.
    /// </summary>
    public int getQuantity(int ItemID, int testtypeid)
    {
        int quantity = 0;
        int iTestID = 0;
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);
        dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
        dbobj.dbManager.AddParameters(1, "@TestID", 0, "Input");
        dbobj.dbManager.AddParameters(2, "@TestedDate", System.DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(3, "@ItemID", ItemID, "Input", 0);
        dbobj.dbManager.AddParameters(4, "@Result", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Remark", "", "Input");
        dbobj.dbManager.AddParameters(6, "@Assignedto", 0, "Input");
        dbobj.dbManager.AddParameters(7, "@AssignedDate", System.DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(8, "@Department", "0", "Input");
        dbobj.dbManager.AddParameters(9, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
        dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbSampleTest");
        // Parameters[9] is @ResultId and Parameters[10] is @OutParaID. The id is used only when
        // the result text, trimmed, is exactly 1 and the id text is non-blank. Both are read
        // before Close and Dispose.
        if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "1")
        {
            if (dbobj.dbManager.Parameters[10].Value.ToString().Trim() != "")
            {
                iTestID = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
            }

        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        // Skipping the second call when iTestID is 0 keeps quantity at 0.
        if (iTestID != 0)
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);
            dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
            dbobj.dbManager.AddParameters(1, "@TestID", iTestID, "Input", 0);
            dbobj.dbManager.AddParameters(2, "@TestTypeID", testtypeid, "Input", 0);
            dbobj.dbManager.AddParameters(3, "@Quantity", 0, "Input", 0);
            dbobj.dbManager.AddParameters(4, "@ResultId", 0, "Output", 0);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);
            // Convert.ToInt32 of a null scalar yields 0, which again means no specimen columns.
            quantity = Convert.ToInt32(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbSampleTestType"));

            dbobj.dbManager.Close();
            dbobj.dbManager.Dispose();
        }


        return quantity;

    }


    /// <summary>
    /// Returns the scalar from sp_tbTestParaMaster with flag 11 for the test type, converted to
    /// int. Both builders only check whether it is nonzero, to choose between the R/V header and a
    /// blank cell.
    /// </summary>
    public int getAtleastOneNumericParaDataType(int testtypeid)
    {
        int numericParaCount = 0;
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);
        dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
        dbobj.dbManager.AddParameters(1, "@ParaID", "0", "Input");
        dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input");
        dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input");
        dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input");
        dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, "Input");
        dbobj.dbManager.AddParameters(6, "@Unit", "", "Input");
        dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input");
        dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input");
        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
        numericParaCount = Convert.ToInt32(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbTestParaMaster"));
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        return numericParaCount;

    }

    /// <summary>
    /// Reads every row from sp_tbTestMethod with flag 3 and keeps the last row's TestMethodNm. Each
    /// row overwrites the previous one, so a blank last row wins, and DBNull becomes an empty
    /// string through ToString. No rows gives an empty string.
    /// </summary>
    public string getTestMethod(int testid, int testtypeid)
    {
        string stestMethodnm = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);
        dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input");
        dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input");
        dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input");
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input");
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input");
        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");

        while (dbobj.dbManager.DataReader.Read())
        {
            stestMethodnm = dbobj.dbManager.DataReader["TestMethodNm"].ToString();
        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();



        return stestMethodnm;

    }

    /// <summary>
    /// Calls sp_tbTestMethod with flag 7 and the same inputs as getTestRemark, but keeps the last
    /// non-blank UserNm. A blank row never clears a name found earlier, and no rows gives an empty
    /// string.
    /// </summary>
    public string getTesterName(int testid, int testtypeid)
    {
        string strTesterName = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);
        dbobj.dbManager.AddParameters(0, "@flag", 7, "Input", 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input");
        dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input");
        dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input");
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input");
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input");
        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");

        while (dbobj.dbManager.DataReader.Read())
        {
            if (dbobj.dbManager.DataReader["UserNm"].ToString() != "")
            {
                strTesterName = dbobj.dbManager.DataReader["UserNm"].ToString();
            }

        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();



        return strTesterName;
    }

    /// <summary>
    /// Identical flag 7 call to getTesterName, reading Remark instead; the last non-blank remark
    /// wins and no rows give an empty string. In the custom report the result fills the remark row
    /// and decides the conclusion wording. In the internal report it fills the remark box.
    /// </summary>
    public string getTestRemark(int testid, int testtypeid)
    {
        string stestremark = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);
        dbobj.dbManager.AddParameters(0, "@flag", 7, "Input", 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input");
        dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input");
        dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input");
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input");
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input");
        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");
        while (dbobj.dbManager.DataReader.Read())
        {
            if (dbobj.dbManager.DataReader["Remark"].ToString() != "")
            {
                stestremark = dbobj.dbManager.DataReader["Remark"].ToString();
            }

        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        return stestremark;


    }

    /// <summary>
    /// Returns the scalar from sp_tbChallanItem with flag 24 for the item and the given status, as
    /// a string. Convert.ToString turns null or DBNull into an empty string, which both callers
    /// replace with today's date. A returned value is shown without reformatting.
    /// </summary>
    public string getReportDate(int ItemID, string strStatus)
    {
        string datereport = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);
        dbobj.dbManager.AddParameters(0, "@flag", 24, "Input");
        dbobj.dbManager.AddParameters(1, "@ItemID", ItemID, "Input", 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", "0", "Input");
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input");
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input");
        dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input");
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input");
        dbobj.dbManager.AddParameters(7, "@Specification", "0", "Input");
        dbobj.dbManager.AddParameters(8, "@Grade", "", "Input");
        dbobj.dbManager.AddParameters(9, "@Status", strStatus, "Input");
        dbobj.dbManager.AddParameters(10, "@SpecimenID", "0", "Input");
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", DateTime.Now, "Input");
        dbobj.dbManager.AddParameters(12, "@ResultId", 0, "Output");
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", "Output", 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", "Output", 150);
        datereport = Convert.ToString(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbChallanItem"));

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        return datereport;
    }

}
