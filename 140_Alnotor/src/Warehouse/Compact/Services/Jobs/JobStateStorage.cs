/*
 * Keeps per-job status rows in a SQLite database, table JOBS in Exchange.db. Each static helper
 * opens a fresh connection, does one insert, update or lookup and closes it, with a static lock
 * serializing them; the instance methods need Open to succeed first. A row starts with status 0
 * and a creation time when a job is added. After each run it gets the status, the result and, once
 * finished, a finish time, and status queries read it by id.
 */
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using System;
using System.Text;

namespace Alnotor.Warehouse.Compact.Services.Jobs
{
    public class JobStateStorage
    {

        /// <summary>
        /// Set optimistically in Open, and cleared if opening fails or on Close.
        /// </summary>
        private bool _isOpen = false;
        private SQLiteDatabase _db;

        private const string DATABASE_NAME = "Exchange.db";
        private const string DATABASE_TABLE = "JOBS";
        private const string COLUMN_ID = "JOB_ID";
        private const string COLUMN_STATUS = "JOB_STATUS";
        private const string COLUMN_RESULT = "JOB_RESULT";
        private const string COLUMN_CREATE_DATE = "JOB_CREATED_DATE";
        private const string COLUMN_FINISHED_DATE = "JOB_FINISHED_DATE";

        /// <summary>
        /// Selection by job id with a bound argument.
        /// </summary>
        private const string DATABASE_JOB_SELECT = COLUMN_ID + "=?";

        /// <summary>
        /// Run only when the database file did not exist before opening, so an existing file keeps
        /// whatever schema it already has.
        /// </summary>
        private const string DATABASE_CREATE = "create table JOBS ( _id integer primary key autoincrement," +
                    "JOB_ID text not null," +
                    "JOB_STATUS integer not null," +
                    "JOB_RESULT text," +
                    "JOB_CREATED_DATE INTEGER," +
                    "JOB_FINISHED_DATE INTEGER);";

        public JobStateStorage() { }

        /// <summary>
        /// Repeated calls on an open instance return true without reopening; any failure returns
        /// false.
        /// </summary>
        public bool Open()
        {
            if (_isOpen)
            {
                return _isOpen;
            }
            try
            {
                _isOpen = true;
                var isexists = Android.App.Application.Context.GetDatabasePath(DATABASE_NAME).Exists();
                _db = Android.App.Application.Context.OpenOrCreateDatabase(DATABASE_NAME, FileCreationMode.Private, null);
                if (!isexists)
                {
                    _db.ExecSQL(DATABASE_CREATE);
                }
            }
            catch
            {
                _isOpen = false;
            }



            return _isOpen;
        }

        public void Close()
        {
            if (_isOpen && _db != null && _db.IsOpen)
            {
                try
                {
                    _db.Close();
                }
                catch { }
            }
            _isOpen = false;
        }

        /// <summary>
        /// Throws if not open. Otherwise returns the first matching row, or null when there is none
        /// or the query fails. The stored integer is cast straight to JobStatusEnum.
        /// </summary>
        public JobStatus GetJobFromDb(string id)
        {
            if (!_isOpen)
            {
                throw new Exception(LR.Get("The database isn't open yet!"));
            }
            try
            {
                ICursor query = _db.Query(true, DATABASE_TABLE,
                    new string[] { COLUMN_ID, COLUMN_STATUS, COLUMN_RESULT },
                    DATABASE_JOB_SELECT, new string[] { id }, null, null, null, "1");
                if (query.MoveToFirst())
                {
                    var result = new JobStatus()
                    {
                        Id = query.GetString(query.GetColumnIndex(COLUMN_ID)),
                        Status = (JobStatusEnum)query.GetInt(query.GetColumnIndex(COLUMN_STATUS)),
                        Result = query.GetString(query.GetColumnIndex(COLUMN_RESULT)),
                    };
                    return result;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;

        }

        public bool InsertToDB(string id)
        {
            if (!_isOpen)
            {
                return false;
            }
            try
            {
                ContentValues values = new ContentValues();
                values.Put(COLUMN_ID, id);
                values.Put(COLUMN_STATUS, 0);
                // Creation and finish times are milliseconds since the Unix epoch; an insert
                // failure returns false instead of throwing.
                values.Put(COLUMN_CREATE_DATE, Java.Lang.JavaSystem.CurrentTimeMillis());
                _db.InsertOrThrow(DATABASE_TABLE, null, values);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool UpdateJobDBDB(string id, JobStatusEnum status, string result)
        {
            if (!_isOpen)
            {
                return false;
            }
            try
            {
                ContentValues values = new ContentValues();
                values.Put(COLUMN_ID, id);
                values.Put(COLUMN_STATUS, (int)status);
                // The finish time is written only for Finished, so earlier runs leave it null.
                if (status == JobStatusEnum.Finished)
                {
                    values.Put(COLUMN_FINISHED_DATE, Java.Lang.JavaSystem.CurrentTimeMillis());
                }
                values.Put(COLUMN_RESULT, result);
                // Updates every row with this id. The count of changed rows is ignored, so true is
                // returned even when none matched.
                _db.Update(DATABASE_TABLE, values, DATABASE_JOB_SELECT, new string[] { id });
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared by the static helpers, so only one connection is open through them at a time.
        /// </summary>
        private static object _lock = new object();

        public static JobStatus GetJobStatus(string id)
        {
            lock (_lock)
            {
                JobStatus result = null;
                JobStateStorage storage = new JobStateStorage();
                // If the database cannot be opened, the lookup yields null.
                if (storage.Open())
                {
                    result = storage.GetJobFromDb(id);
                    storage.Close();
                }
                return result;

            }
        }

        public static void SaveJobStatus(JobStatus complete)
        {
            lock (_lock)
            {
                JobStateStorage storage = new JobStateStorage();
                if (storage.Open())
                {
                    // The update's outcome is discarded; a failure leaves the previous status.
                    storage.UpdateJobDBDB(complete.Id, complete.Status, complete.Result);
                    storage.Close();
                }

            }
        }

        public static void AddJobStatus(string id)
        {
            lock (_lock)
            {
                JobStateStorage storage = new JobStateStorage();
                if (storage.Open())
                {
                    // Called from ExchangeJobManager.AddJob; an insert failure is ignored.
                    storage.InsertToDB(id);
                    storage.Close();
                }

            }
        }
    }
}
