namespace System
{
	/// <summary>
	/// Format of label content; Text is 0, so an unset value reads as plain text.
	/// </summary>
	public enum LabelTypes
	{
		Text = 0, // the content is just a standard text. print it as is.
		Xml,      // the content is a xml containing a representation of the label, which will have to be handled and/or converted.
		Xaml,     // the content is a xaml containing a representation of the label as expected by the Xaml framework
		XmlR,     // the content is a xml containing a representation of the label, which will have to be handled and/or converted for R750
		None,     // no type given: the storage connector keeps such a template in its .lbl file, else in a .raw file
		FlowDocument,   // the handheld client's: a FlowDocumentReportTemplate
		DesignPageInfo, // the handheld client's: a label designer's page (.lbl)
		lbl = DesignPageInfo, // the names the client's PrintHelper reads the template kinds by
		raw = Text,
		RAW = Text,   // and the names the printer choice reads them by
		LBL = DesignPageInfo
	}
}
