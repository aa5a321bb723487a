using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.ComponentModel;
using System.Globalization;

using System.Drawing;


namespace Welvivo.Web.Controls
{
	/// <summary>
	/// Summary description for ScrollableListBox.
	/// </summary>
	[ToolboxBitmap(typeof(ScrollableListBox),"Welvivo.Web.Controls.ScrollableListBox.bmp")]
	public class ScrollableListBox : ListBox
	{
		/// <summary>
		/// Override OnInit and register ScrollableListBox.js as a client script include
		/// add a startup script moving around the generated div
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			ClientScriptManager cs = this.Page.ClientScript;

			Type type = this.GetType();
			// The include key is shared by every instance, so the library file is sent once per
			// page however many boxes it holds.
			if(!cs.IsClientScriptIncludeRegistered("ScrollableListBox"))
			{
				//register javascript (library) file
				cs.RegisterClientScriptInclude("ScrollableListBox", cs.GetWebResourceUrl(type, "Welvivo.Web.Controls.JavaScript.ScrollableListBox.js"));
			}
			
			//register method invocation to run on the startup
			cs.RegisterStartupScript
				(type
				,"ScrollableListBoxStartup" + this.UniqueID
				,string.Format("__ScrollableListBoxRefineHeightAndWidth('{0}');", ClientID)
				,true);

		
			// Script registration runs before the base init. The startup key holds UniqueID, so
			// each box gets its own call with its own ClientID.
			base.OnInit(e);
		}

		/// <summary>
		/// Prevent designer (VS) from having auto-scroll,
		/// and avoid empty unit, in case FlowLayout.... wasn't set
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Overflow is "auto" at run time: scroll bars show only when the list outgrows the
			// box.
			string yOverflow = "auto", xOverflow = "auto";
			
			// In the designer, scroll bars are forced so the box reads as scrollable. Vertical
			// scrolling is forced only when a height is set; without one the box would have no
			// fixed height to scroll within.
			if(DesignMode)
			{
				// Copies the values held in this control's own view state into the base ListBox
				// implementation, so the list itself takes the size on the design surface.
				base.Width = Width;
				base.Height = Height;
				xOverflow = "scroll";
				if(!Height.IsEmpty)
				{
					yOverflow = "scroll";
				}
			}
			
			// The wrapping div takes the size and border, so the list scrolls inside it. Its id is
			// ClientID plus "_div", and ClientID is also what the startup script is given, so keep
			// the two in step.
			writer.Write(
				string.Format(
				"<div style='OVERFLOW-X: {2};OVERFLOW-Y: {3}; {0}' id='{1}'>"
				, BuildDivStyle()
				, ClientID + "_div"
				, xOverflow
				, yOverflow
			 ));
			base.Render(writer);
			writer.Write("</div>");
		}
        #region bridges between our fields and ListBox's

        /// <summary>
        /// Width of the box
        /// </summary>
        public override Unit Width
        {
            get
            {
                Object o = ViewState["Width"];
                if (null == o)
                    return Unit.Empty;

                return (Unit)o;
            }
            set
            {
                // Unit.Empty has Value 0 and passes, which is how a size is cleared. Only negative
                // sizes are rejected.
                if (value.Value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                // Stored under its own view state key and read back by the getter. The value
                // survives postback and feeds the div style.
                ViewState["Width"] = value;
            }
        }

        /// <summary>
        /// Height of the box
        /// </summary>
        public override Unit Height
        {
            get
            {
                Object o = ViewState["Height"];
                if (null == o)
                    return Unit.Empty;

                return (Unit)o;
            }
            set
            {
                if (value.Value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                ViewState["Height"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the border of the control.
        /// </summary>
        /// <value></value>
        /// <returns> A <see cref="T:System.Drawing.Color"></see> that represents the color of the border around the control.</returns>
        [TypeConverter(typeof(WebColorConverter))]
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "")]
        [Description("Color of the border around the control")]
        public override Color BorderColor
        {
            get
            {
                Object o = ViewState["BorderColor"];
                if (null == o)
                    return Color.Empty;

                return (Color)o;
            }
            set
            {
                ViewState["BorderColor"] = value;

            }
        }

        /// <summary>
        /// Gets or sets the border style for the control.
        /// </summary>
        /// <value></value>
        /// <returns>One of the <see cref="T:System.Web.UI.WebControls.BorderStyle"></see> enumeration values. The default is NotSet.</returns>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(BorderStyle.NotSet)]
        [Description("Style of the border around the control")]
        public override BorderStyle BorderStyle
        {
            get
            {
                Object o = ViewState["BorderStyle"];
                if (null == o)
                    return BorderStyle.NotSet;

                return (BorderStyle)o;
            }
            set
            {
                ViewState["BorderStyle"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the border for the control.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Web.UI.WebControls.Unit"></see> that indicates the width of the border for the control.</returns>
        [DefaultValue(typeof(Unit), "")]
        [Description("Width of the border around the control")]
        [Category("Appearance")]
        [Browsable(true)]
        public override Unit BorderWidth
        {
            get
            {
                Object o = ViewState["BorderWidth"];
                if (null == o)
                    return Unit.Empty;

                return (Unit)o;
            }
            set
            {
                // Same rule as Width and Height: zero or empty is allowed, negative throws.
                if (value.Value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                ViewState["BorderWidth"] = value;
            }
        }
        #endregion

        #region private helpers

        /// <summary>
        /// Used to generate the style="" to asign the div that the ListBox is
        /// reneder inside
        /// </summary>
        /// <returns></returns>
        private String BuildDivStyle()
        {

            StringBuilder propertyBuilder = new StringBuilder();


            if (!Width.IsEmpty)
            {
                // Invariant culture keeps the decimal point valid for CSS whatever the server
                // culture. For example, 1.5 pixels becomes "1.5px", never "1,5px".
                propertyBuilder.Append(string.Format("WIDTH: {0};", Width.ToString(CultureInfo.InvariantCulture)));
            }

            if (!Height.IsEmpty)
            {
                propertyBuilder.Append(string.Format("HEIGHT: {0};", Height.ToString(CultureInfo.InvariantCulture)));
            }

            if (!BorderColor.IsEmpty)
                propertyBuilder.Append(string.Format("BORDER-COLOR: {0};", ColorTranslator.ToHtml(BorderColor)));

            if (!BorderWidth.IsEmpty)
            {
                propertyBuilder.Append(string.Format("BORDER-WIDTH: {0};", BorderWidth.ToString(CultureInfo.InvariantCulture)));
            }

            // NotSet writes nothing, so the browser default border applies. Other values write the
            // enum name, for example "Solid".
            if (BorderStyle != BorderStyle.NotSet)
                propertyBuilder.Append(string.Format("BORDER-STYLE: {0};", BorderStyle));

            // Empty when nothing is set. The div then carries only the overflow rules.
            return propertyBuilder.ToString();
        }

        #endregion
    }
}
