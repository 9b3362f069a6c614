<%@ Page Language="C#" %>
<%@ Register TagPrefix="ov" Namespace="DORDATIA.OpenVacancyWebPart" Assembly="OpenVacancyWebPart" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<script runat="server">
    // Does SharePoint's part on the stand-in: the site gets a list from the "Jobs" template when it is missing.
    protected override void OnInit(EventArgs e)
    {
        using (SPSite _oSPSite = new SPSite(OpenVacancy.SiteUrl))
        {
            using (SPWeb _oSPWeb = _oSPSite.OpenWeb())
            {
                try
                {
                    SPList _oList = _oSPWeb.Lists[OpenVacancy.ListName];
                }
                catch (ArgumentException)
                {
                    _oSPWeb.Lists.Add(OpenVacancy.ListName, "Jobs List", _oSPWeb.ListTemplates["Jobs"]);
                }
            }
        }
        base.OnInit(e);
    }
</script>
<html>
<head><title>Open Vacancy</title></head>
<body>
<form runat="server">
<ov:OpenVacancyWebPart ID="OpenVacancy" runat="server" SiteUrl="http://localhost/sites/example" ListName="Jobs" />
</form>
</body>
</html>
