using System;

	/// <summary>
	/// Структура _EAN8SET.
	/// </summary>
public struct _EAN8SET
	{
		/// <summary>
		/// Mask presumably selects which of the fields below are applied; every settings struct
		/// starts with one.
		/// </summary>
		public int    Mask;
			
		public bool	  fEnable;
		public UInt32 Format;
		public bool	  fCheckDigit;
		public bool   fConvert8to13;
		/// <summary>
		/// A UInt32 selector rather than a flag, unlike the bool options around it.
		/// </summary>
		public UInt32 Trans5ZeroSel;
	}
	/// <summary>
	/// Структура _ENA13SET.
	/// </summary>
public struct _ENA13SET
	{
		public int    Mask;
			
		public bool	  fEnable;
		public UInt32 Format;
		public bool	  fCheckDigit;
	}
	/// <summary>
	/// Структура _UPCESET.
	/// </summary>
public struct _UPCESET 
	{
		public int    Mask;
			
		public bool	  fEnable;
		public UInt32 Format;
		public bool	  fCheckDigit;
		public bool	  fConvertEtoA;
		public bool   fEnableEAN128;
	}
	/// <summary>
	/// Структура _UPCASET.
	/// </summary>
public struct _UPCASET 
	{
		public int    Mask;
			
		public bool	  fEnable;
		public UInt32 Format;
		public bool	  fCheckDigit;
	}
	/// <summary>
	/// Структура _CODE128SET.
	/// </summary>
public struct _CODE128SET 
	{
		public int    Mask;
			
		public bool	  fEnable;
	}
	/// <summary>
	/// Структура _INTERLEAVED25SET.
	/// </summary>
public struct _INTERLEAVED25SET
	{
		public int    Mask;
			
		public bool	  fEnable;
		/// <summary>
		/// With fFixLength set, the Min/Max/Trd bytes give the lengths to accept; the byte type
		/// limits each to 0..255.
		/// </summary>
		public bool   fFixLength;
		public byte   LengtnMin;
		public byte	  LengtnMax;
		/// <summary>
		/// Third length value alongside Min and Max; the same field set repeats in Industrial,
		/// China Post and Matrix 2 of 5.
		/// </summary>
		public byte	  LengtnTrd;
		public bool	  fCheckDigit;
		/// <summary>
		/// fCheckDigit and fVerifyChkSum are separate switches, so checking a digit and sending it
		/// can differ.
		/// </summary>
		public bool   fVerifyChkSum;
	}
	/// <summary>
	/// Структура _CODE39SET.
	/// </summary>
public struct _CODE39SET 
	{
		public int    Mask;
			
		public bool	  fEnable;
		public byte   LengtnMin;
		public byte	  LengtnMax;
		public UInt32 Format;
		public bool	  fStartStop;
		public bool	  fTxChkSum;
		public bool	  fVerifyChkSum;
		public bool   fEnableCode32;
	}
	/// <summary>
	/// Структура _CODABARSET.
	/// </summary>
public struct _CODABARSET
	{
		public int    Mask;
		
		public bool	  fEnable;
		public bool	  fStartStop;
		/// <summary>
		/// Start/stop selectors are UInt32 values despite the f prefix used for bools.
		/// </summary>
		public UInt32 fStartSel1;
		public UInt32 fStartSel2;
		public bool	  fTxChkSum;
		public bool	  fVerifyChkSum;
	}
	/// <summary>
	/// Структура _CODE93SET.
	/// </summary>
public struct _CODE93SET 
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool	  fConcate;
	}
	/// <summary>
	/// Структура _INDUSTRIAL25SET.
	/// </summary>
public struct _INDUSTRIAL25SET
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool   fFixLength;
		public byte   LengtnMin;
		public byte	  LengtnMax;
		public byte	  LengtnTrd;
		public bool	  fCheckDigit;
		public bool   fVerifyChkSum;
	}
	/// <summary>
	/// Структура _MSIPLESSEYSET.
	/// </summary>
public struct _MSIPLESSEYSET
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool	  fCheckDigit;
		/// <summary>
		/// Digit and CheckMode are numeric selectors; valid values are set by the scan engine, not
		/// by this type.
		/// </summary>
		public UInt32 Digit;
		public UInt32 CheckMode;
	}
	/// <summary>
	/// Структура _CODE11SET.
	/// </summary>
public struct _CODE11SET
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool	  fCheckDigit;
		public UInt32 Digit;
	}
	/// <summary>
	/// Структура _CHINAPOSTSET.
	/// </summary>
public struct _CHINAPOSTSET
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool   fFixLength;
		public byte   LengtnMin;
		public byte	  LengtnMax;
		public byte	  LengtnTrd;
		public bool	  fCheckDigit;
		public bool   fVerifyChkSum;
	}
	/// <summary>
	/// Структура _KOREACODE35SET.
	/// </summary>
public struct _KOREACODE35SET
	{
		public int    Mask;
	
		public bool	  fEnable;
	}
	/// <summary>
	/// Структура _CODE4SET.
	/// </summary>
public struct _CODE4SET
	{
		public int    Mask;
	
		public bool	  fEnable;
	}


	/// <summary>
	/// Структура _ISBNSET.
	/// </summary>
public struct _ISBNSET
	{
		public int    Mask;
	
		public bool	  fEnable;
	}
	/// <summary>
	/// Структура _IATASET.
	/// </summary>
public struct _IATASET
	{
		public int    Mask;
	
		public bool	  fEnable;
	}
	/// <summary>
	/// Структура _MATRIX25SET.
	/// </summary>
public struct _MATRIX25SET
	{
		public int    Mask;
	
		public bool	  fEnable;
		public bool   fFixLength;
		public byte   LengtnMin;
		public byte	  LengtnMax;
		public byte	  LengtnTrd;
		public bool	  fCheckDigit;
		public bool   fVerifyChkSum;
	}
	/// <summary>
	/// Структура _BCData.
	/// </summary>
	public struct _BCData
	{
		/// <summary>
		/// Raw decoded bytes; null until a buffer is assigned.
		/// </summary>
		public byte[]  byData;
	}
