/*
 * Edits the article picked by the nid query value. On first load SelbeNix_Default copies the
 * SelbeNix row into the form and binds the categories with the stored one selected. On submit the
 * form values, a newly generated n_path and, when a jpg or gif is uploaded, new image paths are
 * written back with one UPDATE. Uploads are handled as on the add page, with a 100 by 100
 * s-prefixed file and a 600 by 600 c-prefixed one for images wider than 600 pixels; the type query
 * value chooses which list page the browser returns to.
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

        /// <summary>
        /// A nid that does not parse becomes 0; a missing row leaves the form empty but still binds
        /// the categories.
        /// </summary>
        private void SelbeNix_Default()
        {
            string cid = "";
            int nid;
            int.TryParse(base.Request["nid"], out nid);
            this.dr1 = news.DAL.DA.dataReader("select * from SelbeNix where n_id=" + nid + "");
            if (this.dr1.Read())
            {
                this.Lb_Title.Text = this.dr1["n_title"].ToString();
                // The unboxing casts need these columns to come back as 32-bit integers; any value
                // other than 1 leaves the box unchecked.
                int index = (int) this.dr1["n_index"];
                if (index == 1)
                {
                    this.Is_Index.Checked = true;
                }
                int commend = (int) this.dr1["n_commend"];
                if (commend == 1)
                {
                    this.Is_Commend.Checked = true;
                }
                this.Lb_Author.Text = this.dr1["n_author"].ToString();
                this.Content = this.dr1["n_content"].ToString();
                cid = this.dr1["n_cid"].ToString();
                // A second query returns the content with null turned into an empty string, so a
                // null column gives an empty editor and otherwise the value read above is used.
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
            // The stored category is selected only if it is still in Lb_Class; otherwise the list
            // keeps its first item selected.
            if (this.ddl_class.Items.FindByValue(cid) != null)
                this.ddl_class.Items.FindByValue(cid).Selected = true;
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Called with 2 on every request, as on admin_article.aspx.
            news.app.APP.CheckCookies(2);
            this.Submit1.Attributes.Add("OnClick", "return check_empty(this.form)");
            if (!this.Page.IsPostBack)
            {
                // Loading only on the first request keeps posted-back edits from being replaced by
                // the stored values.
                this.SelbeNix_Default();
            }
        }

        private void ddl_class_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The submit handler reads the list again itself and does not use this field.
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
            // Unlike the add page, the list is bound without a placeholder, so the selected value
            // is a C_Id from Lb_Class.
            int classId = int.Parse(this.ddl_class.SelectedItem.Value);
            string title = this.Lb_Title.Text.Replace("'", "''");
            string content = this.Freetextbox1.Text.Replace("'", "''");
            string author = this.Lb_Author.Text.Replace("'", "''");
            string smallFile = "";
            string bigFile = "";
            string smallPic = "";
            string bigPic = "";
            string htmlPath = "";
            // Same scheme as the add page: the time text without spaces, colons, hyphens and
            // slashes, plus 0 to 99 and ".html", under Article/ and a six-digit year-month folder;
            // every save writes a fresh n_path.
            string htmlName = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
            htmlName = htmlName + new Random().Next(100).ToString();
            htmlName = htmlName + ".html";
            string path = System.DateTime.Now.ToString("yyyyMM");
            string imageFile = "";
            htmlPath = "Article/" + path + "/" + htmlName;
            if (this.src2.PostedFile.FileName != "")
            {
                string fileName = Path.GetFileName(this.src2.PostedFile.FileName);
                string extension = Path.GetExtension(fileName);
                // A wrong extension alerts and returns before the UPDATE, so none of the edits are
                // saved.
                if ((extension != ".jpg") && ((extension != ".gif") && ((extension != ".JPG") && (extension != ".GIF"))))
                {
                    base.Response.Write("<script language='javascript'> alert('对不起！请您选择jpg或者gif格式的图片！');</script>");
                    return;
                }
                else
                {
                    string imageName = System.DateTime.Now.ToString().Replace(" ", "").Replace(":", "").Replace("-", "").Replace("/", "");
                    imageName = imageName + new Random().Next(100).ToString();
                    imageName = imageName + ".jpg";
                    string contentType = this.src2.PostedFile.ContentType.ToLower();
                    // Saved under a .jpg name whatever the upload's extension; contentType carries
                    // the real type to the resizing calls.
                    this.src2.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(@"upimage\" + imageName));
                    string imageFolder = base.Server.MapPath("upimage");
                    string fileOriImg = imageFolder + @"\" + imageName;
                    smallFile = imageFolder + @"\s" + imageName;
                    bigFile = imageFolder + @"\c" + imageName;
                    smallPic = "upimage/s" + imageName;
                    bigPic = "upimage/" + imageName;
                    news.app.APP.myGetThumbnailImage(contentType, fileOriImg, smallFile, 100, 100, "#FFFFFF");
                    imageFile = HttpContext.Current.Server.MapPath(@"./" + bigPic);
                    this.img = System.Drawing.Image.FromFile(imageFile);
                    // For example, a 1024-pixel-wide upload gets a c-prefixed 600 by 600 file used
                    // as bigPic, while one 600 wide or less keeps the original.
                    if (this.img.Width > 600)
                    {
                        news.app.APP.myGetThumbnailImage(contentType, fileOriImg, bigFile, 600, 600, "#FFFFFF");
                        bigPic = "upimage/c" + imageName;
                    }
                    this.img.Dispose();
                }
            }
            int nid;
            // nid is parsed again from the query string because no field keeps it between
            // requests; a failed parse gives 0.
            int.TryParse(base.Request["nid"], out nid);
            string strSql = "";
            // With an upload the image columns are rewritten and n_ispic is set to 1; without one
            // the second statement leaves n_ispic, n_spic and n_bpic as stored.
            if (this.src2.PostedFile.FileName != "")
            {
                strSql = string.Concat(new object[] { 
                    "update SelbeNix set n_cid=", classId, ",n_commend=", this.Lb_IsCommend, ",n_index=", this.Lb_IsIndex, ",n_title='", title, "',n_author='", author, "',n_content='", content, "',n_ispic=1,n_spic='", smallPic, 
                    "',n_bpic='", bigPic, "',n_path='", htmlPath, "' where n_id=", nid, ""
                 });
            }
            else
            {
                strSql = string.Concat(new object[] { 
                    "update SelbeNix set n_cid=", classId, ",n_commend=", this.Lb_IsCommend, ",n_index=", this.Lb_IsIndex, ",n_title='", title, "',n_author='", author, "',n_content='", content, "',n_path='", htmlPath, "' where n_id=", nid, ""
                 });
            }
            news.DAL.DA.executeSql(strSql);
            // type=1 comes from the edit link on admin_article.aspx and returns there; any other
            // value returns to admin_checknews.aspx.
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
