using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
	#region Структуры, касающиеся сканера
	#if !CFFORMS

	/// <summary>
	/// Описывает, как драйвер должен декодировать читаемые штрихкоды.
	/// </summary>
	internal struct SYMBOLOGY_ENABLE
	{
	    /// <summary>
	    /// определяет, включён ли декодер для данного типа штрихкода, т.е. вычитывать или нет
	    /// </summary>
	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bBooklandEAN;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bEAN8;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bEAN13;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUPCA;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUPCE;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUPCE1;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCode128;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bGS1_128;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bISBT128;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCode39;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bTriopticCode39;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bChinese2of5;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCode11;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCode93;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCodebar;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bDiscrete2of5;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bInterleved2of5;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bKorean3of5;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bMatrix2of5;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bMSI;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bAustraliaPost;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bJapanPostal;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bNetherlandsKIX;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUKPostal;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUPUFICS;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUSPlanet;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUSPostnet;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bUSPS4CB;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bGS1_DataBar14;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bGS1_DataBarExpanded;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bGS1_DataBarLimited;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCompositeCC_AB;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCompositeCC_C;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCompositeTCL39;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bAztec;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bCode128Emulation;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bDataMatrix;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bMaxicode;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bMicroPDF417;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bMicroQR;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bPDF417;

	    [MarshalAs(UnmanagedType.Bool)]
	    public bool bQR;
	}

	internal enum SecurityLevel
	{
		SecurityLevel0,	// — Нет безопасности.
		SecurityLevel1,	// — уровень безопасности 1.
		SecurityLevel2,	// — уровень безопасности 2.
		SecurityLevel3	// — уровень безопасности 3.
	}

	internal enum UPCCompositeMode
	{
		UPCAlwaysLinked = 0,		//Только связанный UPC.
		UPCNeverLinked = 1,			//Только Несвязанный UPC.
		AutodiscriminateUPCComposite = 2			//Автоматическое распознавание.
	}

	internal enum UPCEANJAN_SUPPLEMENTALS
	{
		UEJ_SUPPLEMENT_IGNORE = 0, // 	Игнорировать штрихкоды с надстрочными символами.
		UEJ_SUPPLEMENT_DECODE = 1, // 	Декодировать штрихкоды с надстрочными символами.
		UEJ_SUPPLEMENT_AUTODISCRIMINATE = 2, // 	Декодировать штрихкоды с надстрочными символами. Игнорировать штрихкоды без надстрочных символов.
		UEJ_SUPPLEMENT_ENABLE_378_397 = 4, // 	Декодировать штрихкоды с надстрочными символами из радела 378-397.
		UEJ_SUPPLEMENT_ENABLE_978_979 = 5, // 	Декодировать штрихкоды с надстрочными символами из радела 978-979.
		UEJ_SUPPLEMENT_ENABLE_977 = 7, // 	Декодировать штрихкоды с надстрочными символами из радела 977.
		UEJ_SUPPLEMENT_ENABLE_414_419_434_439 = 6, // 	Декодировать штрихкоды с надстрочными символами из радела 414, 419,434 или 439.
		UEJ_SUPPLEMENT_ENABLE_491 = 8, // 	Декодировать штрихкоды с надстрочными символами из радела 491.
		/// <summary>
		/// Декодировать штрихкоды с надстрочными символами из радела 378-397,
		/// 978-979, 977, 414, 419, 434, 439, or 491. Игнорировать штрихкоды без
		/// надстрочных символов. Этот режим можно использовать для ускорения
		/// декодирования. Используйте этот режим, когда большинство считываемых штрихкодов
		/// имеют надстрочных символов.
		/// </summary>
		UEJ_SUPPLEMENT_ENABLE_SMART_MODE = 3,
		UEJ_SUPPLEMENT_ENABLE_UserProgrammable_MODE_TYPE1 = 9, // 	Программируемый (1 тип). См. “Программируемый режим” на стр.174.
		UEJ_SUPPLEMENT_ENABLE_UserProgrammable_MODE_TYPE1AND2 = 10 // 	Программируемый (1 и 2 тип). См. “Программируемый режим” на стр.174.
	}

	internal enum UPCPreamble
	{
		TransmitNoPreamble = 0,	// — Преамбула не передается.
		TransmitSystemCharacterOnly = 1, // — Передается только системный символ
		TransmitSystemCharacterAndCountryCode = 2, // — Передается системный символ и код страны
	}

	/// <summary>
	/// Содержит сведения об информации устройства.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct VERSION
	{
	    /// <summary>
	    /// Содержит серийный номер устройства.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
	    public string tzSerial;

	    /// <summary>
	    /// Содержит модель устройства.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
	    public string tzModel;

	    /// <summary>
	    /// Содержит версию микропрограммного обеспечения устройства.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	    public string tzFirmware;

	    /// <summary>
	    /// Содержит размер максимальной рамки.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	    public string tzMaxFrame;

	    /// <summary>
	    /// Содержит горизонтальное разрешение.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	    public string tzHRes;

	    /// <summary>
	    /// Содержит вертикальное разрешение.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	    public string tzVRes;

	    /// <summary>
	    /// Содержит версию DLL системы формирования изображений.
	    /// </summary>
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
	    public string tzIMGKIT;
	    public int nMajor;
	    public int nMinor;
	}
    #endif
	#endregion
}
