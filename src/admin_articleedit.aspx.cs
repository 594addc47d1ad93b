namespace Selbenix
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class admin_articledit : Page
    {
        protected DataTable dt1;
        protected DataTable dt2;
        protected OleDbDataReader dr1;
        private System.Drawing.Image img;
        protected OleDbDataReader rd;
        protected FreeTextBoxControls.FreeTextBox Freetextbox1;
        protected HtmlInputButton Submit1;
        protected HtmlInputFile src2;
        protected TextBox Lb_Author;
        protected TextBox Lb_Title;
        protected CheckBox Is_Commend;
        protected CheckBox Is_Index;
        protected DropDownList ddl_class;
        protected string Content = "";
        protected int Lb_Classid = 0;
        protected int Lb_IsCommend = 0;
        protected int Lb_IsIndex = 0;
        protected int Lb_IsPic = 0;
        protected string Publisher;

        private void InitializeComponent()
        {
            this.Submit1.ServerClick += new EventHandler(this.Submit1_ServerClick);
            this.ddl_class.SelectedIndexChanged += new EventHandler(this.ddl_class_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void SelbeNix_Default()
        {
            string str = "";
            int nid;
            int.TryParse(base.Request["nid"], out nid);
            this.dr1 = news.DAL.DA.dataReader("select * from SelbeNix where n_id=" + nid + "");
            if (this.dr1.Read())
            {
                this.Lb_Title.Text = this.dr1["n_title"].ToString();
                int num = (int) this.dr1["n_index"];
                if (num == 1)
                {
                    this.Is_Index.Checked = true;
                }
                int num2 = (int) this.dr1["n_commend"];
                if (num2 == 1)
                {
                    this.Is_Commend.Checked = true;
                }
                this.Lb_Author.Text = this.dr1["n_author"].ToString();
                this.Content = this.dr1["n_content"].ToString();
                str = this.dr1["n_cid"].ToString();
                if (news.app.APP.getString("select iif(isnull(n_content),'',n_content) from selbenix where n_id=" + nid) == "")
                {
                    this.Freetextbox1.Text = "";
                }
                else
                {
                    this.Freetextbox1.Text = this.Content;
                }
            }
            this.dr1.Close();
            this.dt1 = news.DAL.DA.dataTable("select * from Lb_Class");
            this.ddl_class.DataSource = this.dt1;
            this.ddl_class.DataTextField = "C_Name";
            this.ddl_class.DataValueField = "C_Id";
            this.ddl_class.DataBind();
            if (this.ddl_class.Items.FindByValue(str) != null)
                this.ddl_class.Items.FindByValue(str).Selected = true;
        }

        private void Page_Load(object sender, EventArgs e)
        {
            news.app.APP.CheckCookies(2);
            this.Submit1.Attributes.Add("OnClick", "return check_empty(this.form)");
            if (!this.Page.IsPostBack)
            {
                this.SelbeNix_Default();
            }
        }

        private void ddl_class_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Lb_Classid = int.Parse(this.ddl_class.SelectedItem.Value.ToString());
        }

        private void Submit1_ServerClick(object sender, EventArgs e)
        {
            if (this.Is_Commend.Checked)
            {
                this.Lb_IsCommend = 1;
            }
            else
            {
                this.Lb_IsCommend = 0;
            }
            if (this.Is_Index.Checked)
            {
                this.Lb_IsIndex = 1;
            }
            else
            {
                this.Lb_IsIndex = 0;
            }
            int num = int.Parse(this.ddl_class.SelectedItem.Value.ToString());
            string str = this.Lb_Title.Text.ToString().Replace("'", "''");
            string str2 = this.Freetextbox1.Text.Replace("'", "''");
            string str3 = this.Lb_Author.Text.ToString().Replace("'", "''");
            string str5 = "";
            string str6 = "";
            string str10 = "";
            string str11 = "";
            string str13 = "";
            string str14 = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
            str14 = str14 + new Random().Next(100).ToString();
            str14 = str14 + ".html";
            string path = System.DateTime.Now.ToString("yyyyMM");
            string str16 = "";
            str13 = "Article/" + path + "/" + str14;
            if (this.src2.PostedFile.FileName != "")
            {
                string fileName = Path.GetFileName(this.src2.PostedFile.FileName);
                string extension = Path.GetExtension(fileName);
                if ((extension != ".jpg") && ((extension != ".gif") && ((extension != ".JPG") && (extension != ".GIF"))))
                {
                    base.Response.Write("<script language='javascript'> alert('对不起！请您选择jpg或者gif格式的图片！');</script>");
                    return;
                }
                else
                {
                    string str18 = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
                    str18 = str18 + new Random().Next(100).ToString();
                    str18 = str18 + ".jpg";
                    string contentType = this.src2.PostedFile.ContentType.ToLower();
                    this.src2.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(@"upimage\" + str18));
                    string str20 = base.Server.MapPath("upimage");
                    string fileOriImg = str20 + @"\" + str18;
                    str5 = str20 + @"\s" + str18;
                    str6 = str20 + @"\c" + str18;
                    str10 = "upimage/s" + str18;
                    str11 = "upimage/" + str18;
                    news.app.APP.myGetThumbnailImage(contentType, fileOriImg, str5, 100, 100, "#FFFFFF");
                    str16 = HttpContext.Current.Server.MapPath(@"./" + str11 + "").ToString();
                    this.img = System.Drawing.Image.FromFile(str16);
                    if (this.img.Width > 600)
                    {
                        news.app.APP.myGetThumbnailImage(contentType, fileOriImg, str6, 600, 600, "#FFFFFF");
                        str11 = "upimage/c" + str18;
                    }
                    this.img.Dispose();
                }
            }
            int nid;
            int.TryParse(base.Request["nid"], out nid);
            string strSql = "";
            if (this.src2.PostedFile.FileName != "")
            {
                object[] objArray1 = new object[] { 
                    "update SelbeNix set n_cid=", num, ",n_commend=", this.Lb_IsCommend, ",n_index=", this.Lb_IsIndex, ",n_title='", str, "',n_author='", str3, "',n_content='", str2, "',n_ispic=1,n_spic='", str10, 
                    "',n_bpic='", str11, "',n_path='", str13, "' where n_id=", nid, ""
                 };
                strSql = string.Concat(objArray1);
            }
            else
            {
                object[] objArray2 = new object[] { 
                    "update SelbeNix set n_cid=", num, ",n_commend=", this.Lb_IsCommend, ",n_index=", this.Lb_IsIndex, ",n_title='", str, "',n_author='", str3, "',n_content='", str2, "',n_path='", str13, "' where n_id=", nid, ""
                 };
                strSql = string.Concat(objArray2);
            }
            news.DAL.DA.executeSql(strSql);
            if (HttpContext.Current.Request["type"].ToString() == "1")
            {
                this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('修改成功');location.href=('admin_article.aspx');</script>");
            }
            else
            {
                this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('修改成功');location.href=('admin_checknews.aspx');</script>");
            }
        }
    }
}
