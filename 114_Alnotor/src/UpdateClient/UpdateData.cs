/*
 * Plain data holders for one application update: the app name, its payload bytes, a description
 * and a timestamp. UpdateData keeps the time as a DateTime, while UpdateDataStr stores it as
 * preformatted text and adds a TsdData byte array that only its setter fills. The three-argument
 * constructors pass an empty description, so Description is not null on that path; the
 * parameterless ones leave every field at its default.
 */
using System;

namespace Alnotor.UpdateClient
{
    public class UpdateData
    {
        private string appName;
        private string description;
        private byte[] data;
        private DateTime when;

        public UpdateData()
        {
        }

        public UpdateData(string appName, byte[] data, DateTime when, string description)
        {
            this.appName = appName;
            this.data = data;
            this.when = when;
            this.description = description;
        }

        public UpdateData(string appName, byte[] data, DateTime when) : this(appName, data, when, "")
        {
        }

        public string AppName
        {
            get { return appName; }
            set { appName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public DateTime When
        {
            get { return when; }
            set { when = value; }
        }
    }

    public class UpdateDataStr
    {
        private string appName;
        private string description;
        private byte[] data;
        private byte[] tsdData;
        private string when;

        public UpdateDataStr()
        {
        }

        public UpdateDataStr(string appName, byte[] data, DateTime when, string description)
        {
            this.appName = appName;
            this.data = data;
            // Formats as two-digit day, month, hour and minute with a four-digit year on a 24-hour
            // clock; the DateTime itself is not kept.
            this.when = when.ToString("dd.MM.yyyy HH:mm");
            this.description = description;
        }

        public UpdateDataStr(string appName, byte[] data, DateTime when) : this(appName, data, when, "")
        {
        }

        public string AppName
        {
            get { return appName; }
            set { appName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public byte[] TsdData
        {
            get { return tsdData; }
            set { tsdData = value; }
        }

        public string When
        {
            get { return when; }
            set { when = value; }
        }
    }
}
