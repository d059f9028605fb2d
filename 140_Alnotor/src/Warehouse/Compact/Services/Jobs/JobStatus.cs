using System;
using Android.OS;
using Android.Runtime;

namespace Alnotor.Warehouse.Compact.Services.Jobs
{
    /// <summary>
    /// Parcelable job status holding an id, a status and a result string, so it can travel in
    /// Android intents and bundles.
    /// </summary>
    public class JobStatus : Java.Lang.Object, IParcelable
    {
        public JobStatus() { }

        /// <summary>
        /// Reads fields in the order WriteToParcel writes them: Id, Status as an int, then Result.
        /// Changing one order without the other garbles the data.
        /// </summary>
        private JobStatus(Parcel parcel)
        {
            Id = parcel.ReadString();
            Status = (JobStatusEnum)parcel.ReadInt();
            Result = parcel.ReadString();
        }

        public string Id { get; set; }
        public JobStatusEnum Status { get; set; }
        public string Result { get; set; }

        public int DescribeContents()
        {
            // 0 means the parcel holds no special objects such as file descriptors.
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(Id);
            dest.WriteInt((int)Status);
            dest.WriteString(Result);
        }
    }
}
