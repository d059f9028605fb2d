/*
 * Serialized file record with JSON names fileName, hash and date; Date defaults to local time when
 * constructed.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
	public class ContentFileInfo 
	{
		[JsonProperty(PropertyName = "fileName")]
		public string FileName { get; set; }
		[JsonProperty(PropertyName = "hash")]
		public string Hash { get; set; }
		[JsonProperty(PropertyName = "date")]
		public DateTime Date { get; set; } = DateTime.Now;
	}

}
