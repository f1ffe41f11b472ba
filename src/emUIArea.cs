// Where GH_UIManager parents a shown panel.
public enum emUIArea
{
	mid_center = 0,
	ui_root,
}
