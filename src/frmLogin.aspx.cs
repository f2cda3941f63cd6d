/*
 * Signs a user in: the typed name and password go as parameters into a query on tbUserMaster, and
 * a matching row puts its UserID and UserRole into the session.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccessLayer;
public class frmLogin : System.Web.UI.Page
{
    protected TextBox txtUserName;
    protected TextBox txtPassword;
    protected Button btnLogin;
    protected Label lblMsg;
    protected HtmlForm form1;
    AccessDB dbobj = new AccessDB();

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        int userid = 0;
        string userrole = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(2);
        dbobj.dbManager.AddParameters(0, "@UserNm", txtUserName.Text, "Input");
        dbobj.dbManager.AddParameters(1, "@Password", txtPassword.Text, "Input");
        dbobj.dbManager.ExecuteReader(CommandType.Text, "select UserID, UserRole from tbUserMaster where UserNm=@UserNm and Password=@Password");
        // Only the first matching row is read; with no row, userid stays 0.
        if (dbobj.dbManager.DataReader.Read())
        {
            userid = Convert.ToInt32(dbobj.dbManager.DataReader["UserID"]);
            userrole = Convert.ToString(dbobj.dbManager.DataReader["UserRole"]);
        }
        dbobj.dbManager.Close();
        // Dispose repeats Close, then disposes the command and connection.
        dbobj.dbManager.Dispose();

        // A row whose UserID is 0 is treated the same as no row.
        if (userid != 0)
        {
            Session["UserId"] = userid;
            Session["UserRole"] = userrole;
            lblMsg.Text = "You are signed in.";
        }
        else
        {
            lblMsg.Text = "The user name or password is wrong.";
        }
    }
}
