namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The configuration's RFID read step, in no part; written from its callers (050's configurations and the
	/// implementation interface, whose members cite it): the settings an implementation of
	/// IRfidReadActionImplementation reads. Its run (the client's reading screen) is in no part for Windows CE.
	/// </summary>
	public class RfidReadAction : VisualAction, IRfidReadActionImplementation
	{
		public RfidReadAction()
		{
			Columns = new ItemsColumnCollection();
		}

		public string WelcomeText { get; set; }
		public string RfidCommand { get; set; }
		public string ScannedTag { get; set; }
		public string PowerValue { get; set; }
		public string ScannedTags { get; set; }
		public string OnTagScanned { get; set; }
		public bool CleanTagsBeforeNewReading { get; set; }
		public bool UseRepetitiveTagReads { get; set; }
		public bool StartImmediately { get; set; }
		public string ListBoxItems { get; set; }
		public ItemsColumnCollection Columns { get; set; }
		public string SelectedItem { get; set; }
		public bool PlaySuccessSounds { get; set; }
		public bool PlayFailSounds { get; set; }
		public RfidTriggerMode TriggerMode { get; set; }
		public RfidReadMode Mode { get; set; }
		public int MaxTagsPerReading { get; set; }
		public string BeforeUpdateDirection { get; set; }
	}
}
