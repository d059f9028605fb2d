/*
 * Tracks which user holds each document and releases those holds after a configured timeout.
 * CaptureDocument records or refreshes a hold per document id, and the first hold arms a one-shot
 * timer. Each timer run scans all holds and releases those older than the timeout through
 * ProcessDoc. It retries failed releases a bounded number of times, then reschedules itself for
 * when the oldest remaining hold expires, going idle when none remain. DeleteScheduledDoc releases
 * a hold at once through a caller-supplied action. IsServerTooBusy compares requests in progress
 * with a configured limit.
 */
using System;
using System.Threading;
using System.Web;
using Alnotor.Collections;
using Alnotor.Warehouse;
using Alnotor.Hosting;
using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Per-document hold record. Time is the last capture or refresh, SavingCount counts failed
	/// release attempts, and Decreased is passed inverted to the DeleteScheduledDoc callback.
	/// </summary>
	internal class DocumentCapturingInfo
	{
		public DateTime Time { get; set; }
		public int SavingCount { get; set; }
		public string UserId { get; set; }
		public bool Decreased { get; set; }
		public string DeviceId { get; set; }
	}

	public class ClientInfo
	{
		public DateTime LastSubmitDate;
		public int DocCount;

		public ClientInfo(int docCount, DateTime date)
		{
			this.DocCount = docCount;
			this.LastSubmitDate = date;
		}
	}

	public class DocumentCapturingSheduller : IDisposable
	{
		/// <summary>
		/// Maps document id to DocumentCapturingInfo. The table is synchronized, and checks that
		/// take several steps also lock its SyncRoot.
		/// </summary>
		public Hashtable captureDocs;

		/// <summary>
		/// Reentrancy guard, so only one timer callback scans the table at a time.
		/// </summary>
		volatile bool inCapturing = false;
		System.Threading.Timer _timer;
		/// <summary>
		/// CaptureDocumentInternal starts the timer only while this is false.
		/// </summary>
		bool _timerStarted;
		/// <summary>
		/// Release timeout in seconds, reread from configuration each time StartTimer runs.
		/// </summary>
		int timeOut;
		const int SAVING_COUNT = 5;

		/// <summary>
		/// При attribute == null, загрузка этого значения вызоватет чтения из из конфига
		/// скрипта при каждом запросе к оному, что бывает весьма накладно. Отсюда 
		/// необходимость nullable типа.
		/// </summary>
		private Nullable<int> _busycount = null;

		public DocumentCapturingSheduller()
		{
			captureDocs = Hashtable.Synchronized(new Hashtable());
			this._timer = new System.Threading.Timer(this.CheckDocumentCapturing);
		}

		~DocumentCapturingSheduller()
		{
			if (_timer != null)
				_timer.Dispose();
			_timer = null;
		}
    private void StartTimer()
    {
      timeOut = GetTimeOut();
      // One-shot timer: it fires once after the full timeout, and RestartTimer schedules any later
      // runs.
      _timer.Change(timeOut * 1000, -1);
      _timerStarted = true;
    }

    /// <returns>За сколько секунд раньше удалять документ с захватом</returns>
    private int GetTimeOut()
    {
      // Defaults to 60 seconds; a missing, empty or unparsable documentReleaseTime setting keeps
      // the default.
      int i = 60;
      try
      {
        string timeString = System.Configuration.ConfigurationManager.AppSettings["documentReleaseTime"];
        if (timeString!=null && timeString!=string.Empty)
          i = int.Parse(timeString);
      }
      catch { }
      return i;
    }

		/// <summary>
		/// Получает количество одновременных запросов к скрипту, после которого
		/// запросы будут ставиться в очередь. Используется дообавления функционала
		/// очереди к skl серверу так, чтобы это воспринялось МСом, как занятость
		/// сервера. Иначе МС будет считать, что сервер вернул ошибку,
		/// и будет пытаться повторить запрос обычным механизмом.
		/// </summary>
		private int GetBusyCount()
		{
			// Read once and cached; a missing or unparsable setting caches 0.
			if (!this._busycount.HasValue)
			{
				try
				{
					this._busycount = new Nullable<int>(0);
					string maxcountString = System.Configuration.ConfigurationManager.AppSettings["serverBusyCapturingDocCount"];
					if (maxcountString != null && maxcountString.Length > 0)
						this._busycount = new Nullable<int>(int.Parse(maxcountString));
				}
				catch
				{
					this._busycount = new Nullable<int>(0);
				}
			}

			return this._busycount.Value;
		}

		/// <returns>Сервер занят? И его надо попросить МС о повторе</returns>
		public bool IsServerTooBusy(DeviceInfo di)
		{
			int maxcount = GetBusyCount();
			// Zero disables the check. Otherwise the server counts as busy when more requests are
			// in progress than the limit, for example 11 against a limit of 10.
			if (maxcount == 0)
				return false;

			Alnotor.Hosting.Statistics.RequestStatistics hs = HostingCallBack.GetRequestStatistics();

			if (hs.TotalRequestInProcessCount > maxcount)
				return true;

			return false;
		}

		/// <summary>
		/// Предупреждает об открытии документа, захватывая его до его сохранения данных в документ.
		/// Этим самым мы исключает ситуацию прихода нескольких открытий документа и удаления захвата
		/// уже после сохранения данных
		/// </summary>
		/// <param name="document"></param>
		/// <param name="di"></param>
		public bool CaptureDocument(Document document, DeviceInfo di, bool decreased)
		{
			if (document == null || string.IsNullOrEmpty(document.Id))
				return false;

			return this.CaptureDocumentInternal(document, di, DateTime.Now, decreased);
		}

		private bool CaptureDocumentInternal(Document document, DeviceInfo di, DateTime date, bool decreased)
		{
			bool result = true;
			lock (this.captureDocs.SyncRoot)
			{
				DocumentCapturingInfo dci = this.captureDocs[document.Id] as DocumentCapturingInfo;
				// An existing hold can be renewed only by the same user, whose time is refreshed
				// to now. Another user's attempt returns false and changes nothing.
				if (dci != null)
				{
					result = dci.UserId == di.UserId;
					if (result)
						dci.Time = DateTime.Now;

					return result;
				}

				captureDocs[document.Id] = new DocumentCapturingInfo()
				{
					Time = date,
					UserId = di.UserId,
					Decreased = decreased,
					DeviceId = di.DeviceId
				};

				// The first capture after the timer went idle schedules a new scan.
				if (!_timerStarted)
					this.StartTimer();
			}

			return result;
		}

		/// <summary>
		/// Releases a hold at once when the document is held by the same user or by no one; in the
		/// second case a fresh entry is made, so the callback gets true. A hold by another user is
		/// left alone. The callback runs outside the SyncRoot lock.
		/// </summary>
		public void DeleteScheduledDoc(string id, DeviceInfo di, Action<string, bool> doBeforeDelete)
		{
			if (string.IsNullOrEmpty(id))
				return;

			bool toDel = false;
			DocumentCapturingInfo dci;
			lock (this.captureDocs.SyncRoot)
			{
				dci = this.captureDocs[id] as DocumentCapturingInfo;
				if (dci != null && dci.UserId == di.UserId)
				{
					toDel = true;
				}
				else if (dci == null)
				{
					dci = new DocumentCapturingInfo() { Time = DateTime.Now, UserId = di.UserId, DeviceId = di.DeviceId };
					this.captureDocs[id] = dci;
					toDel = true;
				}
			}

			if (toDel)
			{
				doBeforeDelete(id, !dci.Decreased);
				captureDocs.Remove(id);
			}
		}

		private void IntCheckDocumentCapturing()
		{
			System.Threading.Timer timer = this._timer;
			if (timer == null)
				return;
			// The check and set of inCapturing happen under one lock, so overlapping timer
			// callbacks return early.
			lock (timer)
			{
				if (this.inCapturing)
					return;
				this.inCapturing = true;
			}
			if (_timer == null)
				return;

			// The timer is stopped while scanning, and the finally block reschedules it.
			_timer.Change(Timeout.Infinite, Timeout.Infinite);
			DateTime waitDate = DateTime.MinValue;
			try
			{
				ArrayList sk;
				lock (this.captureDocs.SyncRoot)
				{
					// Keys are copied so that entries can be removed during the loop.
					sk = new ArrayList(captureDocs.Keys);
				}
				foreach (string id in sk)
				{
					lock (DocumentStorage.GetDocumentLock(id))
					{
						DateTime time = DateTime.Now;
						DateTime beginLastCapture = time;
						DocumentCapturingInfo dci = captureDocs[id] as DocumentCapturingInfo;
						if (dci != null)
							beginLastCapture = dci.Time;
						else
						{
							captureDocs.Remove(id);
							continue;
						}

						var diffLastCapture = time - beginLastCapture;
						try
						{
							//Удаляем захваченный документ
							if (this.CheckNeedProcess(diffLastCapture.TotalSeconds, timeOut, dci) == true)
							{
								this.ProcessDoc(id, dci);
								this.captureDocs.Remove(id);
								continue;
							}
						}
						catch (Exception ex)
						{
							// A failed release is retried on later runs. The entry is dropped once
							// the counter passes SAVING_COUNT, which happens after the sixth
							// failure.
							if (!this.NeedResaveOnError(id, dci))
							{
								Log.Write(string.Format("CheckDocumentCapturing - Не удалось сохранить документ {0} раз! Удаляем из захваченых документов", DocumentCapturingSheduller.SAVING_COUNT), ex);
								this.captureDocs.Remove(id);
								continue;
							}
						}

						// Tracks the oldest hold still pending, which sets the next wake-up.
						if (waitDate == DateTime.MinValue || beginLastCapture < waitDate)
							waitDate = beginLastCapture;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("CheckDocumentCapturing", ex);
			}
			finally
			{
				int next_nextall = 0;

				// Milliseconds until the oldest pending hold expires. With a 60-second timeout and
				// a hold 45 seconds old this gives 15000; with nothing pending it is 0.
				next_nextall = waitDate == DateTime.MinValue ? 0 : (int)((timeOut * 1000) - (DateTime.Now - waitDate).TotalMilliseconds);

				this.inCapturing = false;
				this.RestartTimer(next_nextall);
			}
		}

		private bool CheckNeedProcess(double totalSeconds, int timeOut, DocumentCapturingInfo info)
		{
			if (totalSeconds >= (timeOut))
				return true;

			return false;
		}

		private void CheckDocumentCapturing(object obj)
		{
			this.IntCheckDocumentCapturing();
		}

		private bool NeedResaveOnError(string key, DocumentCapturingInfo docCaptureObj)
		{
			lock (this.captureDocs.SyncRoot)
			{
				//Не достигли ли мы лимита. Если достигли, сдаёмся
				if (docCaptureObj != null && ++docCaptureObj.SavingCount <= SAVING_COUNT)
					return true;
			}

			return false;
		}

		//Перезапуск таймера, чтобы он сработал через time мс.
		private void RestartTimer(int time)
		{
			lock (this.captureDocs.SyncRoot)
			{
				if (this._timer == null)
					return;

				try
				{
					// Zero with an empty table stops the timer, and the next capture restarts it.
					// Otherwise the wait is padded by 500 ms with a floor of 500 ms, so 15000
					// becomes 15500, and an overdue hold kept for retry is checked again after 500
					// ms.
					if (time == 0 && this.captureDocs.Count == 0)
					{
						this._timer.Change(Timeout.Infinite, Timeout.Infinite);
						this._timerStarted = false;
					}
					else if (time > 500)
						this._timer.Change(time + 500, System.Threading.Timeout.Infinite);
					else if (time <= 500)
						this._timer.Change(500, System.Threading.Timeout.Infinite);
				}
				catch (Exception ex)
				{
					_timerStarted = false;
					Log.Write("Failed restart DocumentCapturing timer", ex);
				}
			}
		}

		private void ProcessDoc(string key, DocumentCapturingInfo info)
		{
			// Documents already gone or no longer in process are skipped. Otherwise the holder's
			// in-process state is cleared, the document count is increased and the document leaves
			// the removing-time table.
			Document doc = DocumentStorage.Documents.FindById(key);
			if (doc == null || !doc.InProcess)
				return; //в процессе уже удалили документ.

			doc.SetStateInProcess(info.UserId, false);
			DataStorage.IncreaseDocCount(doc);
			DataStorage.RemoveFromRemovingTimeTable(doc.Id);
		}

		public void Dispose()
		{
			lock (this.captureDocs.SyncRoot)
			{
				if (_timer != null)
					_timer.Dispose();
				_timer = null;
				// Leaving _timerStarted true keeps CaptureDocumentInternal from calling StartTimer
				// on the null timer.
				_timerStarted = true;
			}
		}
	}
}
