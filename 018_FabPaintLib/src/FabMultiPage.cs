// Container of the pages of a multi-page image (FabPaintLib.FabMultiPage), missing from 018; written from its caller FabPaintLibBase.Destroy.
using System.Collections.Generic;

namespace FabPaintLib
{
	public class FabMultiPage
	{
		protected List<FabPaintLibBase> aLockedPages = new List<FabPaintLibBase>() ;   // pages handed out and not given back


		/// <summary>a page gives itself back to its container (FabPaintLibBase.Destroy); lChanged = page was edited</summary>
		public virtual void UnlockPage(FabPaintLibBase oPage, bool lChanged)
		{
			aLockedPages.Remove(oPage) ;
		}
	}
}
