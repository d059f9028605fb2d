/*
 * Holds license data for one application: its features, configurations and external systems, as
 * plain objects with public properties. Features carry counts either in Value or encoded in Name
 * as "name=count", and GetSumOfFeature adds both forms up across every matching feature.
 * IsSupportedDocumentType checks document types against the configurations, where a configuration
 * listing no document types allows any type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
	public class LicenseAppData
	{
		public string id = "";
		private string name = "";
		List<LicenseFeature> features = new List<LicenseFeature>();
        List<LicenseConfigurationData> configurations = new List<LicenseConfigurationData>();
        List<LicenseExternalSystem> externalSystems = new List<LicenseExternalSystem>();

        public LicenseAppData() { }

        public string Id { get { return id; } set { id = value; } }
		public string Name { get { return name; } set { name = value; } }
		[ComVisible(false)]
		public string Value { get; set; }

		/// <summary>
		/// Adds up the counts of all features matching featureName, ignoring case; if nothing
		/// matches or parses, the result is 0.
		/// </summary>
		public int GetSumOfFeature(string featureName)
		{
			int sum = 0;
			string name; ;
			int count;
			foreach (LicenseFeature feature in this.features)
			{
				count = 0;
				// A feature whose Name matches and whose Value is set counts only through Value;
				// if Value does not parse, it adds nothing and the Name=count form is not tried.
				if (feature.Value != null)
				{
					if (String.Compare(feature.Name, featureName, true) == 0)
					{
						try
						{
							count = Int32.Parse(feature.Value);
							sum += count;
						}
						catch { }
						continue;
					}
				}
				// Otherwise the count is read from Name: a feature named "Users = 5" gives
				// ("Users", 5), so GetSumOfFeature("users") adds 5.
				if (feature.GetIntValue(out name, out count))
				{
					if(String.Compare(name, featureName, true) == 0)
						sum += count;
				}
			}
			return sum;
		}

		/// <summary>
		/// Matches the whole Name, ignoring case, so a feature stored as "Users=5" is not found
		/// under "Users".
		/// </summary>
		public bool IsFeatureExists(string featureName)
		{
			foreach (LicenseFeature feature in features)
			{
				if (String.Compare(feature.Name, featureName, true) == 0)
					return true;
			}
			return false;
		}

		public List<LicenseFeature> Features { get { return features; } }
        public List<LicenseConfigurationData> Configurations { get { return configurations; } }
        public List<LicenseExternalSystem> ExternalSystems { get { return externalSystems; } }

		/// <summary>
		/// Falls back to Value when Name is null or empty.
		/// </summary>
		public string NameValue { get { return !String.IsNullOrEmpty(Name) ? Name : Value; } }

        /// <summary>
        /// A null or empty configId checks every configuration and returns true if any one of them
        /// allows docTypeId.
        /// </summary>
        public bool IsSupportedDocumentType(string docTypeId, string configId)
        {
            foreach (var cfg in Configurations)
            {
                if (!string.IsNullOrEmpty(configId) && cfg.Id != configId) continue;

                // A configuration with no document types counts as supporting every document type.
                if (cfg.DocumentTypes == null || cfg.DocumentTypes.Count == 0) return true;

                foreach (var docType in cfg.DocumentTypes)
                    if (docType.Id == docTypeId) return true;
            }
            return false;
        }
	}

    public class LicenseConfigurationData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Main{ get; set; }
        public List<LicenseDocumentType> DocumentTypes { get { return documentTypes; } } List<LicenseDocumentType> documentTypes = new List<LicenseDocumentType>();
    }

    public class LicenseDocumentType
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

	public class LicenseFeature
	{
		public string Name { get; set; }
		public string Value { get; set; }

		/// <summary>
		/// Splits Name at '='; the text before the first '=' is the name and the text after it must
		/// parse as an Int32 for a true result.
		/// </summary>
		public bool GetIntValue(out string name, out int val)
		{
			string[] arValues = this.Name.Split('=');
			if (arValues.Length > 1)
			{
				name = arValues[0].Trim();
				try
				{
					val = Int32.Parse(arValues[1].Trim());
					return true;
				}
				catch
				{
					val = 0;
					return false;
				}
			}
			else
			{
				// Split always returns at least one element, so name becomes the whole trimmed
				// Name when there is no '='.
				if (arValues.Length > 0)
					name = arValues[0].Trim();
				else
					name = null;
				val = 0;
				return false;
			}
		}

		public override string ToString()
		{
			return this.Name;
		}
	}
}
