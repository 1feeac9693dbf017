/*
 * Collects status messages during a request and renders them as a div that shows one message at a
 * time. Callers add messages through AddStatus or AddRawStatus, as local resource text, exception
 * messages or raw text. Nothing is drawn until OnPreRender, which sorts the list by type and
 * builds one panel per message. When there are several messages it also adds a pager wired to the
 * client functions statusBox_prev and statusBox_next. View state is off, so messages last only for
 * the current request and must be added again after each postback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI {
	public class StatusBox : HtmlGenericControl, INamingContainer {
		List<StatusMessage> _messages;
		/// <summary>
		/// Created on first access, so a box that is never used allocates no list.
		/// </summary>
		protected List<StatusMessage> Messages {
			get {
				if (_messages == null) {
					_messages = new List<StatusMessage>();
				}
				return _messages;
			}
		}

		public StatusBox() : base("div") { }

		public StatusBox(string tag) : base("div") { }

		public void AddStatus(string resourceID, StatusBoxType statusType) {
			// Looks up resourceID in the local resources of the page's template control, so this
			// control must already sit on a page.
			string message = HttpContext.GetLocalResourceObject(Page.TemplateControl.AppRelativeVirtualPath, resourceID).ToString();
			AddRawStatus(message, statusType);
		}

		public void AddStatus(string resourceID, Exception e) {
			// Joins the resource text and the exception message with a single space, and always
			// reports the result as an error.
			string message = string.Format("{0} {1}", HttpContext.GetLocalResourceObject(Page.TemplateControl.AppRelativeVirtualPath, resourceID).ToString(), e.Message);
			AddRawStatus(message, StatusBoxType.Error);
		}
		public void AddStatus(Exception e) {
			AddRawStatus(e.Message, StatusBoxType.Error);
		}

		public void AddRawStatus(string statusText, StatusBoxType statusType) {
			StatusMessage statusMessage = new StatusMessage();
			statusMessage.Text = statusText;
			statusMessage.Type = statusType;
			Messages.Add(statusMessage);
		}

		/// <summary>
		/// Gives the class for the outer box; a type not listed here yields an empty string.
		/// </summary>
		protected string GetStatusBoxStatusTypeCssClass(StatusBoxType statusType) {
			string typeClass = string.Empty;

			switch (statusType) {
				case StatusBoxType.Information:
					typeClass = "statusBoxInfo";
					break;
				case StatusBoxType.Success:
					typeClass = "statusBoxSuccess";
					break;
				case StatusBoxType.Warning:
					typeClass = "statusBoxWarning";
					break;
				case StatusBoxType.Error:
					typeClass = "statusBoxError";
					break;
			}

			return typeClass;
		}

		/// <summary>
		/// Same mapping as above, but for a single message panel.
		/// </summary>
		protected string GetStatusBoxMessageStatusTypeCssClass(StatusBoxType statusType) {
			string typeClass = string.Empty;

			switch (statusType) {
				case StatusBoxType.Information:
					typeClass = "statusBoxMessageInfo";
					break;
				case StatusBoxType.Success:
					typeClass = "statusBoxMessageSuccess";
					break;
				case StatusBoxType.Warning:
					typeClass = "statusBoxMessageWarning";
					break;
				case StatusBoxType.Error:
					typeClass = "statusBoxMessageError";
					break;
			}

			return typeClass;
		}

		protected override void OnInit(EventArgs e) {
			base.OnInit(e);
			// Turning off view state keeps the dynamically added panels and the message list from
			// being carried between postbacks.
			this.EnableViewState = false;
		}

		protected override void OnPreRender(EventArgs e) {
			base.OnPreRender(e);

			if (this.Messages.Count > 0) {
				// After sorting, the highest-ranked type comes first. That message alone decides
				// the box's class and is the only one shown at first.
				this.Messages.Sort(new StatusMessageComparer());

				for (int index = 0; index < this.Messages.Count; index++) {
					StatusMessage message = this.Messages[index];
					string statusTypeCssClass = GetStatusBoxStatusTypeCssClass(message.Type);

					Panel p = new Panel();
					// The IDs are unique per index, and because of INamingContainer they carry
					// this box's ID as a prefix on the client.
					p.ID = "statusMessage_" + index;
					p.CssClass = string.Format("statusBoxMessage {0}", GetStatusBoxMessageStatusTypeCssClass(message.Type));
					// Each panel stores its box-level class as an attribute, so that class is
					// available when that message is shown.
					p.Attributes["statusBoxStatusTypeCssClass"] = statusTypeCssClass;

					Literal l = new Literal();
					l.Text = message.Text;
					p.Controls.Add(l);

					if (index == 0) {
						this.Attributes["class"] = string.Format("statusBox {0}", statusTypeCssClass);
					} else {
						// Every message except the first starts hidden.
						p.Attributes["style"] = "display: none;";
					}

					this.Controls.Add(p);
				}

				// The pager appears only with two or more messages. Its label starts at "1/N", for
				// example "1/3". The back arrow starts with its disabled image because the first
				// message is showing.
				if (this.Messages.Count > 1) {
					string nextUrl, nextDisabledUrl, previousUrl, previousDisabledUrl;

					nextUrl = UrlUtility.AppPath() + "/_common/images/nextArrow.gif";
					nextDisabledUrl = UrlUtility.AppPath() + "/_common/images/nextArrow_off.gif";
					previousUrl = UrlUtility.AppPath() + "/_common/images/prevArrow.gif";
					previousDisabledUrl = UrlUtility.AppPath() + "/_common/images/prevArrow_off.gif";

					Panel p = new Panel();
					p.ID = "statusPager";
					p.CssClass = "statusBoxPager";
					p.Attributes["nextImageUrl"] = nextUrl;
					p.Attributes["nextImageDisabledUrl"] = nextDisabledUrl;
					p.Attributes["previousImageUrl"] = previousUrl;
					p.Attributes["previousImageDisabledUrl"] = previousDisabledUrl;

					HyperLink backImage = new HyperLink();
					backImage.NavigateUrl = "#";
					backImage.ImageUrl = previousDisabledUrl;
					// Returning false keeps the "#" link from navigating after the client handler
					// runs.
					backImage.Attributes["onclick"] = string.Format("statusBox_prev('{0}');return false;", ClientID);
					p.Controls.Add(backImage);

					Literal literal = new Literal();
					literal.Text = "&nbsp;";
					p.Controls.Add(literal);

					Label label = new Label();
					label.ID = "statusPagerLabel";
					label.Text = string.Format("1/{0}", this.Messages.Count);
					p.Controls.Add(label);

					literal = new Literal();
					literal.Text = "&nbsp;";
					p.Controls.Add(literal);

					HyperLink nextImage = new HyperLink();
					nextImage.NavigateUrl = "#";
					nextImage.ImageUrl = nextUrl;
					nextImage.Attributes["onclick"] = string.Format("statusBox_next('{0}');return false;", ClientID);
					p.Controls.Add(nextImage);

					this.Controls.Add(p);
				}
			} else {
				// With no messages the box is hidden and renders nothing.
				this.Visible = false;
			}
		}

		public class StatusMessageComparer : IComparer<StatusMessage> {
			/// <summary>
			/// Returns 1 when x has the smaller underlying enum value, so the sort is descending: a
			/// type with value 3 sorts before one with value 1. List.Sort is not stable, so
			/// messages of the same type may not keep the order in which they were added.
			/// </summary>
			public int Compare(StatusMessage x, StatusMessage y) {
				int xValue = (int)x.Type;
				int yValue = (int)y.Type;

				if (xValue == yValue) {
					return 0;
				} else if (xValue < yValue) {
					return 1;
				} else {
					return -1;
				}
			}
		}

		public struct StatusMessage {
			public string Text;
			public StatusBoxType Type;
		}
	}
}
