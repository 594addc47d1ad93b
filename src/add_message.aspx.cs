/*
 * Saves one guestbook entry: the server-side click of Submit1 builds a single INSERT from the
 * name, sex, email, title and content controls plus the client's host address, passes it to
 * news.DAL.DA.executeSql, then shows an alert and sends the browser to guest.aspx.
 */
namespace Selbenix
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class add_message : Page
    {
        protected FreeTextBoxControls.FreeTextBox freetextbox2;
        protected RadioButtonList RadioButtonList1;
        protected HtmlInputButton Submit1;
        protected TextBox Textbox3;
        protected TextBox TextBox2;
        protected TextBox textbox1;

        private void InitializeComponent()
        {
            this.Submit1.ServerClick += new EventHandler(this.Submit1_ServerClick);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // The script's return value decides whether the click posts back, so a false from
            // check_empty keeps Submit1_ServerClick from running.
            this.Submit1.Attributes.Add("OnClick", "return check_empty(this.form)");
        }

        private void Submit1_ServerClick(object sender, EventArgs e)
        {
            // Each single quote is doubled so the text stays inside its SQL literal, e.g. it's
            // becomes it''s; unlike the other fields, the content field is not trimmed.
            string strSql = "INSERT INTO lb_guestbook(name, sex, email, title, content, lastip)VALUES ('" + this.TextBox2.Text.Trim().Replace("'", "''") + "','" + this.RadioButtonList1.SelectedItem.Value.Trim().Replace("'", "''") + "','" + this.Textbox3.Text.Trim().Replace("'", "''") + "','" + this.textbox1.Text.Trim().Replace("'", "''") + "','" + this.freetextbox2.Text.Replace("'", "''") + "','" + base.Request.UserHostAddress.ToString() + "')";
            news.DAL.DA.executeSql(strSql);
            this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('添加成功！');location.href=('guest.aspx');</script>");
        }
    }
}
