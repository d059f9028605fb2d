/*
 * Holds the licence data that an application is checked against and the checks themselves.
 * LicenseAppData owns three lists: features, configurations with their document types, and
 * external systems. GetSumOfFeature and IsFeatureExists scan the features. IsSupportedDocumentType
 * walks configurations and then document types. GetSupportedExtSystems passes the instance's
 * external-system list to the static matcher on LicenseExternalSystem.
 * LicenseFeatureStringConverter turns a "Key=Value" string into a LicenseFeature, and
 * LicenseFeature.GetIntValue parses the same form when it is stored whole in Name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Alnotor.Reflect;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using System.ComponentModel;


namespace Alnotor.Licensing
{
	public class LicenseExternalSystem
	{
		public string Type { get; set; }
		
		public string Name { get; set; }
		
		public string Platform { get; set; }
		
		public string Version { get; set; }
		
		public bool RemoteCallsEnabled { get; set; }

		/// <summary>
		/// Joins whichever parts are non-empty, e.g. Type "ERP", Platform "x64", Name "Main",
		/// Version "2" gives "ERP x64: Main v.2". The translated online marker is appended directly
		/// after, with no separator.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(Type);
			if(!string.IsNullOrEmpty(Platform)) 
				sb.Append(" ").Append(Platform);
			
			if(!string.IsNullOrEmpty(Name))	
				sb.Append(": ").Append(Name);
			
			if(!string.IsNullOrEmpty(Version)) 
				sb.Append(" v.").Append(Version);

			if(RemoteCallsEnabled) 
				sb.Append(MultiLang.TR.Translate((object)"AZA6ww-98", "(online)"));

			return sb.ToString();
		}

		/// <summary>
		/// Проверить соответствие внешней системы информации в модели 
		/// </summary>
		/// <param name="dataForCheck">Данные, которые приложение предоставляет для проверки</param>
		/// <param name="externalSystemsForCheck">Внешние системы из модели приложения для проверки</param>
		/// <returns>Список разрешенных внешних систем</returns>
		[ComVisible(false)]
		public static List<LicenseExternalSystem> GetSupportedExtSystems(LicenseExternalSystem dataForCheck, List<LicenseExternalSystem> externalSystemsForCheck)
		{
			var result = new List<LicenseExternalSystem>();

			if (externalSystemsForCheck == null)
				return result;

			foreach (LicenseExternalSystem options in externalSystemsForCheck)
			{
				// Options with no Type cannot match anything, so they are skipped. An empty Type
				// in dataForCheck skips every option, and the result is then empty.
				if (options == null || string.IsNullOrEmpty(options.Type))
					continue;

				if (string.IsNullOrEmpty(dataForCheck.Type) || options.Type.ToLower() != dataForCheck.Type.ToLower())
					continue;


				// Name is a case-insensitive containment test: option "Sklad" accepts "Sklad Pro".
				// The test is skipped when either side has no name.
				if (!string.IsNullOrEmpty(dataForCheck.Name) && !string.IsNullOrEmpty(options.Name) &&
					dataForCheck.Name.ToLower().IndexOf(options.Name.ToLower()) < 0)
					continue;

				// A leading "v" is stripped from both platforms before a prefix test, so data
				// "v8.3.10" passes option "8.3" or "v8.3".
				if (!string.IsNullOrEmpty(dataForCheck.Platform) && !string.IsNullOrEmpty(options.Platform))
				{
					string curPlatform = dataForCheck.Platform;
					if (curPlatform.StartsWith("v"))
						curPlatform = curPlatform.Substring(1);

					string platform = options.Platform;
					if (platform.StartsWith("v"))
						platform = platform.Substring(1);
					
					if (!curPlatform.StartsWith(platform))
						continue;
				}

				// Here only the data version loses its leading "v". The option version is used as
				// written, so data "v2.1.5" passes option "2.1".
				if (!string.IsNullOrEmpty(dataForCheck.Version) && !string.IsNullOrEmpty(options.Version))
				{
					string curVersion = dataForCheck.Version;
					if (curVersion.StartsWith("v"))
						curVersion = curVersion.Substring(1);
					
					if (!curVersion.StartsWith(options.Version))
						continue;
				}

				result.Add(options);
			}

			return result;
		}
	}

	public class LicenseAppData : BusinessObject
	{
		public string id = "";
		string name = "";
		List<LicenseFeature> features = new List<LicenseFeature>();
		List<LicenseConfigurationData> configurations = new List<LicenseConfigurationData>();
		List<LicenseExternalSystem> externalSystems = new List<LicenseExternalSystem>();

		public LicenseAppData()
		{
		}

		[ReflectionAlias("Ид")]
		public string Id 
		{
			get { return id; }
			set { id = value; }
		}

		[ReflectionAlias("Наименование")]
		public string Name 
		{
			get { return name; }
			set { name = value; }
		}

		[ComVisible(false)]
		public string Value { get; set; }

		/// <summary>
		/// Sums every feature whose name matches featureName, ignoring case. Two storage forms are
		/// read: Name "Users" with Value "5", and a whole "Users=3" in Name. Together these give 8.
		/// </summary>
		[ReflectionAlias("ПолучитьСуммарноеЗначениеАтрибута")]
		public int GetSumOfFeature(string featureName)
		{
			int cnt = 0;
			foreach (LicenseFeature feature in features)
			{
				int val = 0;
				// A matching feature with a Value that does not parse as an integer adds nothing.
				// It is also not parsed again through GetIntValue.
				if (feature.Value != null && string.Compare(feature.Name, featureName, true) == 0)
				{
					try
					{
						val = int.Parse(feature.Value);
						cnt += val;
						continue;
					}
					catch
					{
						continue;
					}
				}

				string name;
				if (feature.GetIntValue(out name, out val))
					if (string.Compare(name, featureName, true) == 0)
						cnt += val;
			}
			return cnt;
		}

		[ReflectionAlias("ЕстьАтрибут")]
		public bool IsFeatureExists(string featureName)
		{
			foreach (LicenseFeature feature in features)
				if (string.Compare(feature.Name, featureName, true) == 0)
					return true;

			return false;
		}

		[ReflectionAlias("Атрибуты")]
		public List<LicenseFeature> Features
		{
			get { return features; }
		}

		[ReflectionAlias("Конфигурации")]
		public List<LicenseConfigurationData> Configurations
		{
			get { return configurations; }
		}

		[ReflectionAlias("ВнешниеСистемы")]
		public List<LicenseExternalSystem> ExternalSystems
		{
			get { return externalSystems; }
		}

		[ComVisible(false)]
		public string NameValue
		{
			// Falls back to Value when Name is null or empty.
			get { return !string.IsNullOrEmpty(Name) ? Name : Value; }
		}

		[ReflectionAlias("ТипДокументаПоддерживается")]
		public bool IsSupportedDocumentType(string docTypeId, string configId, bool forUpload)
		{
			// If there are no configurations, every document type is allowed for both reading and
			// upload.
			if (Configurations == null || Configurations.Count == 0 )
				return true; // Пустой список - все без ограничений

			foreach (LicenseConfigurationData conf in Configurations)
			{
				// A non-empty configId matches a configuration either by its raw Id or by the
				// string form of the MD5 digest of that Id. An empty configId lets every
				// configuration take part.
				if (!string.IsNullOrEmpty(configId) && conf.Id != configId)
				{
					var mdVal = Alnotor.Warehouse.MD5.Digest(conf.Id);
					if(mdVal.ToString() != configId)
						continue;
				}

				// A matching configuration with no document types allows everything. The search
				// stops at the first such configuration.
				if (conf.DocumentTypes == null || conf.DocumentTypes.Count == 0)
					return true; // Пустой список - все без ограничений

				foreach (LicenseDocumentType docType in conf.DocumentTypes)
				{
					if (docType.Id == docTypeId)
					{
						// For upload, a document type flagged UploadForbidden does not count. The
						// search then goes on to the remaining configurations, and returns false
						// if none allows it.
						if(!forUpload || !docType.UploadForbidden)
							return true; // Тип документа найден в списке и с него можно выполнять загрузку - возвращаем положительный результат
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Проверить соответствие внешней системы информации в модели 
		/// </summary>
		/// <param name="dataForCheck">Данные, которые приложение предоставляет для проверки</param>
		/// <returns>Список разрешенных внешних систем</returns>
		[ComVisible(false)]
		public List<LicenseExternalSystem> GetSupportedExtSystems(LicenseExternalSystem dataForCheck)
		{
			if (externalSystems == null)
				return new List<LicenseExternalSystem>();

			return LicenseExternalSystem.GetSupportedExtSystems(dataForCheck, externalSystems);
		}
	}

	public class LicenseConfigurationData
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public bool Main { get; set; }

		public List<LicenseDocumentType> DocumentTypes { get { return documentTypes; } }
		List<LicenseDocumentType> documentTypes = new List<LicenseDocumentType>();
	}

	public class LicenseDocumentType
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public bool UploadForbidden { get; set; }
	}

	/// <summary> Параметр лицензионных данных типа "Ключ=Данные", например, "CustomFeature=15" </summary>
	public class LicenseFeature
	{
		public string Name { get; set; }

		public string Value { get; set; }

		/// <summary> Попытаться прочитать строку формата 'Название=Значение' и получить её Название и Значение </summary>
		public bool GetIntValue(out string name, out int val)
		{
			string[] tmpStrArray = Name.Split(new char[]{'='});
			bool convertedRight = false;
			
			if (tmpStrArray.Length > 1)
			{
				name = tmpStrArray[0].Trim();
				
				try 
				{
					val = int.Parse(tmpStrArray[1].Trim());
					convertedRight = true;
				} 
				catch 
				{
					val = 0;
					convertedRight = false;
				}
			}
			else 
			{
				name = (tmpStrArray.Length != 0 ) ? tmpStrArray[0].Trim() : null;
				val = 0;
				return false;
			}

			
			return convertedRight;
		}

		public override string ToString()
		{
			return this.Name;
		}
	}


	public class LicenseFeatureStringConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
				return ConvertFromString(value as string);
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Splits at the first '=' and trims both sides. "CustomFeature=15" becomes Name
		/// "CustomFeature" and Value "15". A string with no '=' becomes Name only, and a null or
		/// empty string gives a feature with both properties null.
		/// </summary>
		public LicenseFeature ConvertFromString(string value)
		{
			var res = new LicenseFeature();
			if (!string.IsNullOrEmpty(value)) {
				var ind = value.IndexOf("=");
				if (ind == -1)
					res.Name = value;
				else {
					res.Name = value.Substring(0, ind).Trim();
					res.Value = value.Substring(ind + 1).Trim();
				}
			}
			return res;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (value is LicenseFeature)
				return ConvertToString(value as LicenseFeature);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Writes only the feature's Name, because LicenseFeature.ToString returns Name.
		/// </summary>
		public string ConvertToString(LicenseFeature value)
		{
			return value.ToString();
		}
	}
}
