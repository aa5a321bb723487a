using System.Web.UI;

// Lets WebResource.axd serve the script that OnInit registers as a client script include.
[assembly: WebResource("Welvivo.Web.Controls.JavaScript.ScrollableListBox.js", "text/javascript")]
