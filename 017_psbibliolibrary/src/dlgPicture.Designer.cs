#pragma warning disable 1591

public class dlgPicture : dlgWindow {
	protected ccImage oDCccImage;
}

#pragma warning restore 1591
