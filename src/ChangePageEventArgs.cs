/*
 * Carries the page number requested by a page-change event; neither constructor sets
 * RecordsPerPage.
 */
using System;

namespace BRAVIVIA.WebControls{
	/// <summary>
	/// Summary description for ChangePageEventArgs.
	/// </summary>
	public class ChangePageEventArgs : EventArgs{
		public int SelectedPage;
		public int RecordsPerPage;
		public ChangePageEventArgs(){
		}
		public ChangePageEventArgs(int selectedPage){
			SelectedPage = selectedPage;
		}
	}
}
