#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;

#endregion

namespace Alnotor.Platform.Exchange.ViewModels
{
    public class ContentFileInfo
	{
		#region Properties

		private ContentFileType _fileType = ContentFileType.Unknown;
		/// <summary>
		/// (Deprecated) Type of a content file
		/// </summary>
		public string Type
		{
			get
			{
				return TypeValue.ToString();
			}
			// This string form is what JSON carries, while TypeValue is skipped. A name that
			// cannot be converted becomes Unknown instead of throwing.
			set
			{
				try
				{
					TypeValue = (ContentFileType)Alnotor.DataCollection.Convertion.ConvertEnumFromString(value, typeof(ContentFileType));
				}
				catch
				{
					TypeValue = ContentFileType.Unknown;
				}
			}
		}

		/// <summary>
		/// Type of a content file
		/// </summary>
		[JsonIgnore]
		public ContentFileType TypeValue
		{
			get
			{
				return _fileType;
			}
			set
			{
				_fileType = value;
			}
		}

		/// <summary>
		/// Name of a file
		/// </summary>
		[JsonProperty(PropertyName = "fileName")]
		public string FileName { get; set; }

		/// <summary>
		/// Content hash
		/// </summary>
		[JsonProperty(PropertyName = "hash")]
		public string Hash { get; set; }

		/// <summary>
		/// Datetime of a content file
		/// </summary>
		private DateTime _date = DateTime.Now;
		/// <summary>
		/// Defaults to the local time at construction, so JSON without a date leaves that value in
		/// place.
		/// </summary>
		[JsonProperty(PropertyName = "date")]
		public DateTime Date { get { return _date; } set { _date = value; } }

		/// <summary>
		/// The URL path where the content file is available for download
		/// </summary>
		[JsonProperty(PropertyName = "downloadPath")]
		public string DownloadPath { get; set; }

		/// <summary>
		/// Version of a content file type
		/// </summary>
		[JsonProperty(PropertyName = "version")]
		public string Version { get; set; }

		/// <summary>
		/// Standard Dictionary for unserialized data in json structure that wasnt previously  implemented
		/// </summary>
		[JsonIgnore]
		public Dictionary<string, object> AdditionalInfo { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Constructor
		/// </summary>
		public ContentFileInfo()
			: base()
		{
			// Created here, so AdditionalInfo is never null after construction unless it is
			// reassigned.
			AdditionalInfo = new Dictionary<string, object>();
		}

		/// <summary>
		/// Get file name from the download path.
		/// </summary>
		/// <returns></returns>
		public string GetDownloadFileNameWithoutPath()
		{
			// Null or empty is returned as is. Otherwise the last '/' segment is unescaped:
			// "files/a%20b.xml" gives "a b.xml", and a trailing '/' gives "".
			if (String.IsNullOrEmpty(DownloadPath))
				return DownloadPath;
			string[] parts = DownloadPath.Split(new Char[] { '/' });
			return Uri.UnescapeDataString(parts[parts.Length - 1]);
		}
		#endregion
	}
}
