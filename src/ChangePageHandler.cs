namespace BRAVIVIA.WebControls{
	/// <summary>
	/// Summary description for ChangePageHandler.
	/// </summary>
	public delegate void ChangePageHandler(object sender, ChangePageEventArgs e);
}
