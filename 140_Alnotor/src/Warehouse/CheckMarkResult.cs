/*
 * Holds one stored mark check: the scan id, dates, the PDF417 and DM codes, the status, the counts
 * and the raw JSON result. Result parses that JSON lazily into a GetMarkInfoResult, which turns
 * its key/value list into a dictionary with case-insensitive keys. The product and producer
 * properties read single entries from that dictionary using the key constants. They return "" or 0
 * when no result is present. CheckMarkResultCollection is a typed list of these records, and
 * UpdateNewFields merges the fields of two parsed results.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	public class CheckMarkResult
	{
		/// <summary>
		/// Keys looked up in GetMarkInfoResult's field dictionary. A lookup ignores case but must
		/// otherwise match the Key strings in the JSON MarkInfoResult list exactly.
		/// </summary>
		public const string KEYFIELD_ALCVOLUME       = "крепость";
		public const string KEYFIELD_CAPACITY        = "Емкость";
		public const string KEYFIELD_ACTDATE         = "Дата акта";
		public const string KEYFIELD_BARCODE_ISVALID = "Штрихкод_valid";
		public const string KEYFIELD_CERT_ISVALID    = "Валидность сертификата";
		public const string KEYFIELD_CHECKSUM_ISVALID= "Валидность контрольной суммы";
		public const string KEYFIELD_BARCODE_VERSION_ISVALID = "Корректность версии ШК";
		public const string KEYFIELD_OUTDATE = "Дата выдачи";
		public const string KEYFIELD_ISBAD = "is_bad";
		public const string KEYFIELD_MARKTYPEISVALID = "mark_type_valid";
		public const string KEYFIELD_PRODUCTNAME     = "Продукция"; 
		public const string KEYFIELD_PRODUCTVCODE = "вид продукции";
		public const string KEYFIELD_PRODUCERNAME = "Производитель";
		public const string KEYFIELD_COUNTRY         = "Страна";
		public const string KEYFIELD_PRODUCERINN     = "ИНН";
		public const string KEYFIELD_PRODUCERKPP     = "КПП";
		public const string KEYFIELD_SER             = "Серия";
		public const string KEYFIELD_NUM             = "Номер";

		public const string KEYFIELD_ALCOCODE        = "alc_code";


		bool _success;
		string _errorMessage;
		int _id;
		DateTime _scanDate;
		string _pdf;
		string _dm;
		int _status;
		DateTime _resultDate;
		int _resultCount;
		int _nid;
		GetMarkInfoResult _result;

		public CheckMarkResult()
		{
		}

		/// <summary>
		/// JSON text of the check result as stored. Result parses it on demand.
		/// </summary>
		string _rawResult;

		public string RawResult
		{
			get { return _rawResult; }
			set { _rawResult = value; }
		}


		public bool Success
		{
			get { return _success; }
			set { _success = value; }
		}
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}


		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		public DateTime ScanDate
		{
			get { return _scanDate; }
			set { _scanDate = value; }
		}
		public string Pdf
		{
			get { return _pdf; }
			set { _pdf = value; }
		}
		public string Dm
		{
			get { return _dm; }
			set { _dm = value; }
		}
		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}
		public DateTime ResultDate
		{
			get { return _resultDate; }
			set { _resultDate = value; }
		}
		public int ResultCount
		{
			get { return _resultCount; }
			set { _resultCount = value; }
		}
		public int Nid
		{
			get { return _nid; }
			set { _nid = value; }
		}

		/// <summary>
		/// The parsed form of RawResult. Setting it directly replaces whatever would be parsed.
		/// </summary>
		[XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.XmlElement)]
		public GetMarkInfoResult Result
		{
			get
			{
				// Parses on the first read only and caches the result, so a later change to
				// RawResult is not picked up unless Result is first set to null. With an empty
				// RawResult this returns null.
				if (_result == null && !String.IsNullOrEmpty(RawResult))
				{
					_result = GetMarkInfoResult.LoadFromString(RawResult);
				}

				return _result;
			}
			set { _result = value; }
		}


		private decimal GetDecimalFromString(string val)
		{


			return Alnotor.DataCollection.Convertion.ToDecimal(val);
		}

		private bool GetBoolFromString(string val)
		{
			return Boolean.Parse(val);
		}

		public string ProductName
		{
			get
			{
				// When nothing can be parsed, each text property returns "" and each numeric one
				// returns 0. A key missing from the result also gives "" through GetMarkInfoField.
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_PRODUCTNAME);
			}
		}
		public decimal Capacity
		{
			get
			{
				if (Result == null) return 0;
				return GetDecimalFromString(Result.GetMarkInfoField(KEYFIELD_CAPACITY));
			}

		}
		public decimal AlcVolume
		{
			get
			{
				if (Result == null) return 0;
				return GetDecimalFromString(Result.GetMarkInfoField(KEYFIELD_ALCVOLUME));

			}

		}

		public string AlcCode
		{
			get
			{
				// Comes from the PDF417 text through CheckMark.Instance, not from the parsed
				// result, so it works even when Result is null.
				if (!String.IsNullOrEmpty(Pdf))
				{
					return CheckMark.Instance.GetAlcoCode(Pdf);
				}
				return "";
			}
		}

		public string ProductViewCode
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_PRODUCTVCODE);
			}
		}
		public string ProducerName
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_PRODUCERNAME);
			}

		}

		public string ProducerCountryName
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_COUNTRY);
			}
		}

		public string ProducerINN
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_PRODUCERINN);
			}
		}

		public string ProducerKPP
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_PRODUCERKPP);
			}
		}


		public string Serial
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_SER);
			}
		}

		public string Number
		{
			get
			{
				if (Result == null) return "";
				return Result.GetMarkInfoField(KEYFIELD_NUM);
			}
		}


		public string SN
		{
			get
			{
				// Serial and Number are joined with no separator, so Serial "A12" and Number "345"
				// give "A12345". If either is missing, the result is just the other one.
				return String.Format("{0}{1}", Serial, Number);
			}


			
		}

	}


	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.CheckMarkResultCollection), Alnotor.DataCollection.LocalizedName("Printer[]", "")]
	public class CheckMarkResultCollection : CollectionBase
	{
		public CheckMarkResultCollection()
		{
		}

		/// <summary>
		/// Every item is validated before any is added, so an item rejected by CollectionBase's
		/// check (such as null) leaves the list empty. AddRange on InnerList bypasses the insert
		/// hooks.
		/// </summary>
		public CheckMarkResultCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object item in collection)
				OnValidate(item);
			InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			base.OnValidate(element);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
		}

		public int Add(CheckMarkResult str)
		{
			return List.Add(str);
		}

		public int IndexOf(CheckMarkResult str)
		{
			return List.IndexOf(str);
		}

		public bool Contains(CheckMarkResult str)
		{
			return List.Contains(str);
		}

		public void Remove(CheckMarkResult str)
		{
			List.Remove(str);
		}

		public CheckMarkResult this[int index]
		{
			get
			{
				// The "as" cast returns null for an element that is not a CheckMarkResult.
				return List[index] as CheckMarkResult;
			}
		}

		/// <summary>
		/// Copies the elements in list order into a new array. Later changes to the collection do
		/// not affect it.
		/// </summary>
		public CheckMarkResult[] ToArray()
		{
			CheckMarkResult[] typedArray = new CheckMarkResult[Count];
			for (int i = 0; i < Count; i++)
			{
				typedArray[i] = this[i];
			}
			return typedArray;
		}
	}


}

namespace Alnotor.Warehouse
{
	using System;
	using System.Collections.Generic;
	using CodeBetter.Json;


	/// <summary>
	/// Matches the outer JSON object, whose single GetMarkInfoResult property holds the payload.
	/// </summary>
	public class MarkInfoRootObject
	{
		public GetMarkInfoResult GetMarkInfoResult;
	}

	public class GetMarkInfoResult
	{
		/// <summary>
		/// Filled only by _initByGetMarkInfoResult and UpdateNewFields, not directly by
		/// deserialization. Keys compare without regard to case, so a key that differs only in case
		/// overwrites the earlier entry.
		/// </summary>
		[NonSerialized]
		Dictionary<string, string> _infoFields = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
		public string Error;
		public MarkData MarkData;
		public int ResultCount;
		public bool Success;

		/// <summary>
		/// Expects JSON shaped as {"GetMarkInfoResult": {...}}. The inner object is returned after
		/// its field dictionary is built, so its lookups work immediately.
		/// </summary>
		public static GetMarkInfoResult LoadFromString(string json)
		{

			var markInfoRootObject = Converter.Deserialize<MarkInfoRootObject>(json);

			var res = markInfoRootObject.GetMarkInfoResult;

			res._initByGetMarkInfoResult();

			return res;
		}

		public string GetMarkInfoField(string fieldName)
		{
			string res = "";
			// TryGetValue sets res to null on a miss, so the explicit "" keeps callers from
			// getting null.
			if (!_infoFields.TryGetValue(fieldName, out res)) return "";
			return res;
		}

		private void _initByGetMarkInfoResult()
		{
			//postprocessing of base result, it should be called after loading from json
			_infoFields.Clear();
			// If the list repeats a key, the last entry wins.
			foreach (var itm in MarkData.MarkInfoResult)
			{
				_infoFields[itm.Key] = itm.Value;
			}
		}

		/// <summary>
		/// Copies every field of newres over this object's fields. For example, if this has {A:1,
		/// B:2} and newres has {B:9, C:3}, this becomes {A:1, B:9, C:3}. Keys present only here are
		/// kept.
		/// </summary>
		public void UpdateNewFields(GetMarkInfoResult newres)
		{

			foreach (var kvp in newres._infoFields)
			{
				_infoFields[kvp.Key] = kvp.Value;
			}

		}
	}

	public class MarkData
	{
		public List<MarkInfoResult> MarkInfoResult;
	}

	public class MarkInfoResult
	{
		public string Key;
		public string Value;
	}
}
