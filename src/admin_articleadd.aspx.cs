/*
 * Adds an article. On first load the Lb_Class categories are bound into ddl_class behind a
 * placeholder item; on submit the chosen category and an optional jpg or gif upload are checked,
 * image files are produced from the upload, and one SelbeNix row is inserted. Publisher and
 * Lb_Grade are read from news.app.APP.UserInfo on every request, and Lb_Grade decides whether the
 * row starts with n_check 0 or 1. n_path is a generated Article/yyyyMM/… .html path, and this page
 * stores only that string.
 */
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

        /// <summary>
        /// An empty Lb_Class sets the error label and binds nothing; either way the placeholder
        /// with value "def" is inserted at index 0, so it is the first choice shown.
        /// </summary>
        private void classData()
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
            // A failed parse, such as on the placeholder "def", leaves Lb_Classid at 0.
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
            // Called with 1 on every request before the cookie values are read.
            news.app.APP.CheckCookies(1);
            this.Submit1.Attributes.Add("OnClick", "return check_empty(this.form)");
            HttpCookie cookie = news.app.APP.UserInfo;
            // These fields are not kept between requests, so they are read again on each load,
            // postbacks included.
            this.Publisher = cookie.Values["username"].ToString();
            this.Lb_Grade = cookie.Values["grade"].ToString();
            if (!this.Page.IsPostBack)
            {
                this.classData();
            }
        }

        private void Submit1_ServerClick(object sender, EventArgs e)
        {
            string title = this.Lb_Title.Text.Replace("'", "''");
            string content = this.Freetextbox1.Text.Replace("'", "''");
            string author = this.Lb_Author.Text.Replace("'", "''");
            // The placeholder value "def" does not parse, so a submission without a real category
            // alerts and stops before any file is saved.
            if (!int.TryParse(this.ddl_class.SelectedItem.Value, out this.Lb_Classid))
            {
                base.Response.Write("<script language='javascript'> alert('请选择类别！');</script>");
                return;
            }
            int check;
            int isPic;
            string smallPic = "";
            string bigPic = "";
            string htmlPath = "";
            // The name is the current time's text with spaces, colons, hyphens and slashes
            // removed, then a number from 0 to 99 and ".html"; the folder is the six-digit year
            // and month. The time text depends on the server culture.
            string htmlName = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
            htmlName = htmlName + new Random().Next(100).ToString();
            htmlName = htmlName + ".html";
            string path = System.DateTime.Now.ToString("yyyyMM");
            htmlPath = "Article/" + path + "/" + htmlName;
            if (this.src2.PostedFile.FileName != "")
            {
                string fileName = Path.GetFileName(this.src2.PostedFile.FileName);
                string extension = Path.GetExtension(fileName);
                // Only these four exact extensions pass; a differently cased one such as .Jpg is
                // rejected.
                if ((extension != ".jpg") && ((extension != ".gif") && ((extension != ".JPG") && (extension != ".GIF"))))
                {
                    base.Response.Write("<script language='javascript'> alert('对不起！请您选择jpg或者gif格式的图片！');</script>");
                    return;
                }
                string imageName = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
                imageName = imageName + new Random().Next(100).ToString();
                // The upload is always saved under a .jpg name, even a gif; contentType passes the
                // real type on to the resizing calls.
                imageName = imageName + ".jpg";
                string contentType = this.src2.PostedFile.ContentType.ToLower();
                this.src2.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(@"upimage\" + imageName));
                string imageFolder = base.Server.MapPath("upimage");
                string fileOriImg = imageFolder + @"\" + imageName;
                string smallFile = imageFolder + @"\s" + imageName;
                string bigFile = imageFolder + @"\c" + imageName;
                // smallPic and bigPic are site-relative paths stored in the row; the s prefix
                // marks the small copy and the c prefix the large one.
                smallPic = "upimage/s" + imageName;
                bigPic = "upimage/" + imageName;
                // The s-prefixed small file is requested for every upload, with a 100 by 100 size
                // and a white colour value.
                news.app.APP.myGetThumbnailImage(contentType, fileOriImg, smallFile, 100, 100, "#FFFFFF");
                string imageFile = HttpContext.Current.Server.MapPath(@"./" + bigPic);
                this.img = System.Drawing.Image.FromFile(imageFile);
                // Width picks the large image: an 800-pixel-wide upload gets a 600 by 600
                // c-prefixed copy and bigPic points to it, while a 500-pixel-wide one keeps bigPic
                // on the saved original.
                if (this.img.Width > 600)
                {
                    news.app.APP.myGetThumbnailImage(contentType, fileOriImg, bigFile, 600, 600, "#FFFFFF");
                    bigPic = "upimage/c" + imageName;
                }
                // Disposing releases the image object opened on the saved file.
                this.img.Dispose();
                isPic = 1;
            }
            else
            {
                isPic = 0;
            }
            try
            {
                // Grade "1" stores n_check 0, which keeps the row out of admin_article.aspx since
                // that list shows only n_check=1; any other grade stores 1.
                if (this.Lb_Grade == "1")
                {
                    check = 0;
                }
                else
                {
                    check = 1;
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
                // Title, author, content and publisher are quote-doubled; the numeric flags and
                // generated paths are concatenated as they are.
                news.DAL.DA.executeSql(string.Concat(new object[] { 
                    "insert into SelbeNix([n_cid],[n_commend],[n_index],[n_title],[n_author],[n_content],[n_publisher],[n_check],[n_ispic],[n_spic],[n_bpic],[n_path])values(", this.Lb_Classid, ",", this.Lb_IsCommend, ",", this.Lb_IsIndex, ",'", title, "','", author, "','", content, "','", 
                    this.Publisher.Replace("'", "''"), "',", check, ",", isPic, ",'", smallPic, "','", bigPic, "','", htmlPath, "')"
                 }));
                // The redirect reloads the add page empty for the next article.
                this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('添加成功');location.href=('admin_articleadd.aspx');</script>");
            }
            catch (OleDbException exception)
            {
                // Only OleDbException is caught, and its text is written to the response.
                base.Response.Write(exception.ToString());
            }
        }
    }
}
