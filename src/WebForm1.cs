/*
 * Looks up an author by first and last name in the pubs database and fills a drop-down with that
 * author's titles. The click handler opens the connection the designer code creates and runs the
 * id lookup. It then reads titleauthor rows into list items that hold title ids and closes that
 * reader. Finally it queries each title's name on the same connection before closing it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace csDemoSnippet
{
	public class WebForm1 : global::System.Web.UI.Page
	{
		protected global::System.Web.UI.WebControls.ValidationSummary vldSummary;
		protected global::System.Web.UI.WebControls.DropDownList drpTitles;
		protected global::System.Web.UI.WebControls.Button butLookUp;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator vldLastName;
		protected global::System.Web.UI.WebControls.TextBox txtLastName;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator vldFirstName;

        /// <summary>
        /// The connection is created and given its connection string in InitializeComponent, so
        /// OnInit must run before the click handler uses it.
        /// </summary>
        protected global::System.Data.SqlClient.SqlConnection sqlConnection1;

		protected global::System.Web.UI.WebControls.TextBox txtFirstName;

	
		private void Page_Load(object sender, global::System.EventArgs e)
		{
			
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.sqlConnection1 = new global::System.Data.SqlClient.SqlConnection();
            this.butLookUp.Click += new global::System.EventHandler(this.butLookUp_Click);
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "data source=OEMCOMPUTER;initial catalog=pubs;integrated security=SSPI;persist secu" +
                "rity info=True;workstation id=OEMCOMPUTER;packet size=4096";
            this.Load += new global::System.EventHandler(this.Page_Load);

		}
		#endregion

		private void butLookUp_Click(object sender, global::System.EventArgs e)
		{
		    SqlCommand myCommand = new SqlCommand("SELECT MAX(au_id) FROM authors WHERE au_lname=@lname AND au_fname=@fname", sqlConnection1);
            myCommand.Parameters.Add(new SqlParameter("@lname", txtLastName.Text));
            myCommand.Parameters.Add(new SqlParameter("@fname", txtFirstName.Text));
            SqlCommand myTitleCommand = new SqlCommand("", sqlConnection1);
            sqlConnection1.Open();
            // MAX returns NULL when no author matches, and DBNull converts to an empty string, so
            // the next query finds no rows and the list ends up empty.
            string TheID = myCommand.ExecuteScalar().ToString();

            myCommand.CommandText = "SELECT * FROM titleauthor WHERE au_id=@auId";
            // The command is reused, so the name parameters are removed before @auId is added.
            myCommand.Parameters.Clear();
            myCommand.Parameters.Add(new SqlParameter("@auId", TheID));
            IDataReader myReader = myCommand.ExecuteReader();
            // Clearing first stops items from an earlier lookup from piling up.
            drpTitles.Items.Clear();

            while(myReader.Read())
            {
                ListItem li = new ListItem();
                // Column 1 of titleauthor is taken as the title id. Text is filled in the next
                // loop because the reader must be closed before myTitleCommand can run on this connection.
                li.Value = myReader.GetString(1);
                drpTitles.Items.Add(li);
             }
             myReader.Close();

             foreach(ListItem li in drpTitles.Items)
             {
                 myTitleCommand.CommandText = "Select MAX(title) FROM titles WHERE title_id=@titleId";
                 myTitleCommand.Parameters.Clear();
                 myTitleCommand.Parameters.Add(new SqlParameter("@titleId", li.Value));
                 // A title id with no row in titles yields NULL from MAX, which shows as empty
                 // item text.
                 li.Text = myTitleCommand.ExecuteScalar().ToString();
             }

             sqlConnection1.Close();
                         
		}
	}
}
