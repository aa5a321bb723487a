/// <summary>
/// Fits the list box id to the div id + "_div" that ScrollableListBox renders around it.
/// The div holds the size and border and does the scrolling, so the list shows every item
/// and is stretched to fill the div where it is smaller.
/// </summary>
function __ScrollableListBoxRefineHeightAndWidth(id)
{
	var list = document.getElementById(id);
	var div = document.getElementById(id + "_div");
	if (!list || !div)
	{
		return;
	}

	// One row per item takes the list's own scroll bar away; at least 2 keeps it a list box
	// rather than a drop-down.
	list.size = Math.max(list.options.length, 2);

	// clientWidth and clientHeight leave out the div's border and scroll bars.
	if (list.offsetWidth < div.clientWidth)
	{
		list.style.width = div.clientWidth + "px";
	}
	if (list.offsetHeight < div.clientHeight)
	{
		list.style.height = div.clientHeight + "px";
	}
}
