<%@ Page Language="C#" AutoEventWireup="true" Inherits="MasterForms_ChallanReport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Challan Report</title>
    <style type="text/css">
        .myReportFont { font-family: Verdana, Arial, sans-serif; font-size: 11px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButton ID="rdbtninternalReport" runat="server" GroupName="ReportType" Text="Internal Report" Checked="true"
            AutoPostBack="true" OnCheckedChanged="rdbtninternalReport_CheckedChanged" />
        <asp:RadioButton ID="rdbtnCustomReport" runat="server" GroupName="ReportType" Text="Customer Report"
            AutoPostBack="true" OnCheckedChanged="rdbtnCustomReport_CheckedChanged" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClientClick="window.print(); return false;" />
        <br />
        <asp:Label ID="lblMsg" runat="server" CssClass="myReportFont" />
        <div id="divCustom" runat="server"></div>
    </form>
</body>
</html>
