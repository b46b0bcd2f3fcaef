/*
 * A page offering two independent actions: computing a circle's area from a radius, and sorting
 * space-separated words. Both actions write HTML into one Literal through the ShowResult overload
 * picked by the argument type. InitializeComponent runs from OnInit before base.OnInit and
 * attaches the button handlers.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace csDemoSnippet
{
	/// <summary>
	/// Naming the class System makes an unqualified System inside it refer to this class, which is
	/// why framework types carry the global:: prefix.
	/// </summary>
	public class System : global::System.Web.UI.Page
	{
		protected global::System.Web.UI.WebControls.Literal litResult;
		protected global::System.Web.UI.WebControls.Button butSort;
		protected global::System.Web.UI.WebControls.TextBox txtSort;

		protected global::System.Web.UI.WebControls.Button butCalculate;
		protected global::System.Web.UI.WebControls.TextBox txtRadius;
	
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
            this.butSort.Click += new global::System.EventHandler(this.butSort_Click);
            this.butCalculate.Click += new global::System.EventHandler(this.butCalculate_Click);
            this.Load += new global::System.EventHandler(this.Page_Load);

		}
		#endregion

		private void butCalculate_Click(object sender, global::System.EventArgs e)
		{
			// An empty box leaves the previous result in place; radius 2 gives PI * 4, about
			// 12.566, and a negative radius squares to the same area.
			if(txtRadius.Text != "")
			{
				double radius;
				if(!Double.TryParse(txtRadius.Text, out radius))
				{
					litResult.Text = "<p>The radius must be a number.</p>";
					return;
				}
				double area = Math.PI * Math.Pow(radius, 2);
				ShowResult(area);
			}
		}

		private void butSort_Click(object sender, global::System.EventArgs e)
		{
			// Splitting on single spaces keeps empty entries, so "pear  fig apple" sorts an empty
			// word first and rejoins as " apple fig pear".
			string[] strings = txtSort.Text.Split(" ".ToCharArray());

			Array.Sort(strings);


			ShowResult(String.Join(" ", strings));
		}



		private void ShowResult(string Result)
		{
			litResult.Text = "<h3>Results</h3>";
			// The sorted text comes from user input and is HTML-encoded before it goes into the
			// Literal.
			litResult.Text += "<p>Sorted string: <b>" + HttpUtility.HtmlEncode(Result) + "</b>";
		}
		
		private void ShowResult(double Result)
		{
			litResult.Text = "<h3>Results</h3>";
			litResult.Text += "<p>The circle's area is: <b>" + Result.ToString() + "</b>";
		}
	}
}
