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

    public class admin_articleadd : Page
    {
        protected RequiredFieldValidator v2;
        protected DataTable dt1;
        protected DataTable dt2;
        protected DataSet ds;
        protected OleDbDataReader dr1;
        private System.Drawing.Image img;
        protected Label News_Error;
        protected HtmlInputHidden SelbeNixContent;
        protected HtmlInputHidden SelbeNixPublisher;
        protected OleDbDataReader rd;
        protected FreeTextBoxControls.FreeTextBox Freetextbox1;
        protected HtmlInputButton Submit1;
        protected HtmlInputFile src2;
        protected TextBox Lb_Author;
        protected TextBox Lb_Title;
        protected CheckBox Is_Commend;
        protected CheckBox Is_Index;
        protected DropDownList ddl_class;
        protected string Lb_Grade;
        protected int Lb_Classid = 0;
        protected int Lb_IsCommend = 0;
        protected int Lb_IsIndex = 0;
        protected int Lb_IsPic = 0;
        protected string Publisher;

        private void classDate()
        {
            this.dt1 = news.DAL.DA.dataTable("select * from Lb_Class");
            if (this.dt1.DefaultView.Count == 0)
            {
                this.News_Error.Text = "目前没有类别,请先添加一级分类";
            }
            else
            {
                this.ddl_class.DataSource = this.dt1;
                this.ddl_class.DataTextField = "C_Name";
                this.ddl_class.DataValueField = "C_Id";
                this.ddl_class.DataBind();
            }
            ListItem item = new ListItem("请选择类别", "def");
            this.ddl_class.Items.Insert(0, item);
        }

        private void ddl_class_SelectedIndexChanged(object sender, EventArgs e)
        {
            int.TryParse(this.ddl_class.SelectedItem.Value, out this.Lb_Classid);
        }

        private void InitializeComponent()
        {
            this.ddl_class.SelectedIndexChanged += new EventHandler(this.ddl_class_SelectedIndexChanged);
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
            news.app.APP.CheckCookies(1);
            this.Submit1.Attributes.Add("OnClick", "return check_empty(this.form)");
            HttpCookie cookie = news.app.APP.UserInfo;
            this.Publisher = cookie.Values["username"].ToString();
            this.Lb_Grade = cookie.Values["grade"].ToString();
            if (!this.Page.IsPostBack)
            {
                this.classDate();
            }
        }

        private void Submit1_ServerClick(object sender, EventArgs e)
        {
            string str = this.Lb_Title.Text.ToString().Replace("'", "''");
            string str2 = this.Freetextbox1.Text.Replace("'", "''");
            string str3 = this.Lb_Author.Text.ToString().Replace("'", "''");
            if (!int.TryParse(this.ddl_class.SelectedItem.Value, out this.Lb_Classid))
            {
                base.Response.Write("<script language='javascript'> alert('请选择类别！');</script>");
                return;
            }
            int num;
            int num2;
            string str10 = "";
            string str11 = "";
            string str13 = "";
            string str14 = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
            str14 = str14 + new Random().Next(100).ToString();
            str14 = str14 + ".html";
            string path = System.DateTime.Now.ToString("yyyyMM");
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
                string str18 = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
                str18 = str18 + new Random().Next(100).ToString();
                str18 = str18 + ".jpg";
                string contentType = this.src2.PostedFile.ContentType.ToLower();
                this.src2.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(@"upimage\" + str18));
                string str20 = base.Server.MapPath("upimage");
                string fileOriImg = str20 + @"\" + str18;
                string str5 = str20 + @"\s" + str18;
                string str6 = str20 + @"\c" + str18;
                str10 = "upimage/s" + str18;
                str11 = "upimage/" + str18;
                news.app.APP.myGetThumbnailImage(contentType, fileOriImg, str5, 100, 100, "#FFFFFF");
                string str16 = HttpContext.Current.Server.MapPath(@"./" + str11 + "").ToString();
                this.img = System.Drawing.Image.FromFile(str16);
                if (this.img.Width > 600)
                {
                    news.app.APP.myGetThumbnailImage(contentType, fileOriImg, str6, 600, 600, "#FFFFFF");
                    str11 = "upimage/c" + str18;
                }
                this.img.Dispose();
                num2 = 1;
            }
            else
            {
                num2 = 0;
            }
            try
            {
                if (this.Lb_Grade == "1")
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                if (this.Is_Index.Checked)
                {
                    this.Lb_IsIndex = 1;
                }
                else
                {
                    this.Lb_IsIndex = 0;
                }
                if (this.Is_Commend.Checked)
                {
                    this.Lb_IsCommend = 1;
                }
                else
                {
                    this.Lb_IsCommend = 0;
                }
                object[] objArray1 = new object[] { 
                    "insert into SelbeNix([n_cid],[n_commend],[n_index],[n_title],[n_author],[n_content],[n_publisher],[n_check],[n_ispic],[n_spic],[n_bpic],[n_path])values(", this.Lb_Classid, ",", this.Lb_IsCommend, ",", this.Lb_IsIndex, ",'", str, "','", str3, "','", str2, "','", 
                    this.Publisher.Replace("'", "''"), "',", num, ",", num2, ",'", str10, "','", str11, "','", str13, "')"
                 };
                news.DAL.DA.executeSql(string.Concat(objArray1));
                this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('添加成功');location.href=('admin_articleadd.aspx');</script>");
            }
            catch (OleDbException exception)
            {
                base.Response.Write(exception.ToString());
            }
        }
    }
}
