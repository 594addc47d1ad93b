/*
 * Page header user control. On every request Lb_Css reads the logo and banner from the first
 * Lb_Setup row. It then takes the stylesheet from the "Next_css" cookie's css2 value or, without
 * the cookie, from the default skin. On the first request the skin dropdown is filled from
 * Lb_Skins with a prompt item on top. Choosing a skin writes its S_Css into the cookie and
 * redirects to index.aspx, where the next load reads it.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using news.DAL;

	public class top : System.Web.UI.UserControl
	{
	
		protected url urlFormat=new url();
		protected System.Web.UI.WebControls.Label CssTest;
		protected System.Web.UI.WebControls.DropDownList ddl_css;
		public string Style_css,Lb_logo,Lb_banner;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) //如果是第一次打开页面
				Listddl_css();
			// Lb_Css runs on postbacks too, so Style_css, Lb_logo and Lb_banner are always set.
			Lb_Css();
		}
		private void Lb_Css()
		{
			DataTable dt=DA.dataTable("select * from Lb_Setup");

			Lb_logo=dt.Rows[0][3].ToString();
			Lb_banner=dt.Rows[0][4].ToString();
			if(Request.Cookies["Next_css"]==null)
				Def_css();
			else
			{
				HttpCookie cookie=Request.Cookies["Next_css"];
				// The cookie must carry a css2 value, or this read throws.
				Style_css=cookie.Values["css2"].ToString();
			}
		}
		private void Listddl_css()
		{
			DataTable dt=DA.dataTable("select * from Lb_Skins");
			ddl_css.DataSource=dt;
			ddl_css.DataTextField="S_Name";
			ddl_css.DataValueField="S_Css";
			ddl_css.DataBind();
			ListItem L1=new ListItem("请自选风格");
			// The prompt is inserted after DataBind, so it sits at index 0. Its value equals its
			// own text.
			ddl_css.Items.Insert(0,L1);
		}
		public void ViewClass()
		{
			DataTable dt=DA.dataTable("select top 10 * from Lb_Class order by c_id");
			foreach(DataRow r in dt.Rows)
			{
				Response.Write("<a href="+urlFormat.ClassUrl(int.Parse(r["C_Id"].ToString()))+" style='#FFFFFF'><font bold=true>"+r["C_Name"].ToString()+"</font></a>&nbsp;&nbsp;&nbsp;");
			}
		}
		private void Def_css()
		{
			DataTable dt=DA.dataTable("select * from Lb_Skins where S_Isdef=1");
			// At least one Lb_Skins row with S_Isdef=1 must exist; column 3 of the first one is
			// used.
			Style_css=dt.Rows[0][3].ToString();
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.ddl_css.SelectedIndexChanged += new System.EventHandler(this.ddl_css_SelectedIndexChanged);

		}
		#endregion

		private void ddl_css_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HttpCookie mycookie=new HttpCookie("Next_css");
			mycookie.Values.Add("css2",ddl_css.SelectedItem.Value.ToString());
			Response.AppendCookie(mycookie);
			mycookie.Expires=System.DateTime.MaxValue;
			HttpCookie cookie=Response.Cookies["Next_css"];
			Style_css=cookie.Values["css2"].ToString();
			// The redirect ends this request; the new cookie takes effect when the next request's
			// Lb_Css reads it.
			Response.Redirect("index.aspx");
		}
	}
}
